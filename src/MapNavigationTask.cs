/*
 * Map navigation task whose instruction queues one localized voice clip, with the touch manager as
 * its audio observer. Repeating the instruction queues the clip again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapNavigationTask: NavigationTask
{
	public MapNavigationTask()
	{
		mTaskType = TaskType.MapNavigationTask;
	}
	
	public override void Instruction()
	{
		TO.DO++;
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("NavigationGame_VoiceNavigationTask_Instruction"), 
		                                                    new List<IAudioObserver>() { PersistentSingleton<TouchManager>.INSTANCE });
	}
	
	public override void RepeatInstruction()
	{
		Instruction();
	}
}
