/*
 * Plays one localized instruction clip, with the avatar and mouth as observers. A repeat plays the
 * same clip again.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoiceNavigationTask : NavigationTask
{
	public VoiceNavigationTask ()
	{
		mTaskType = TaskType.VoiceNavigationTask;
	}
	
	public override void Instruction ()
	{
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("NavigationGame_VoiceNavigationTask_Instruction"),
			new List<IAudioObserver>{Singleton<NavigationAvatar>.INSTANCE, Singleton<MouseMouth>.INSTANCE});
	}
	
	public override void RepeatInstruction ()
	{
		Instruction();
	}
}
