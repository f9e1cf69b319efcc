/*
 * Maze navigation task whose instruction queues two localized clips in order: the main
 * instruction, then the hint that the arrow points to the exit. MouseMouth observes each clip, and
 * repeating the instruction queues both again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MazeNavigationTask: NavigationTask
{
	public MazeNavigationTask()
	{
		mTaskType = TaskType.MazeNavigationTask;
	}
	
	public override void Instruction()
	{
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("NavigationGame_MazeNavigationTask_Instruction"), 
		                                                    new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("NavigationGame_MazeNavigationTask_Hint_ArrowPointsToExit"), 
		                                                    new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
	}
	
	public override void RepeatInstruction()
	{
		Instruction();
	}
}
