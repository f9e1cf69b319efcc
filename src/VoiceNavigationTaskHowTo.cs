/*
 * Like the voice navigation task, but plays a different clip and observes with TouchManager
 * instead of the avatar. Start adds nothing to the base.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoiceNavigationTaskHowTo : NavigationTask
{
	public VoiceNavigationTaskHowTo ()
	{
		mTaskType = TaskType.VoiceNavigationTaskHowTo;
	}
	
	public override void Start ()
	{
		base.Start ();
	}
	
	public override void Instruction ()
	{
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("HowToNavigation_IWillTellYouWhereToGo"),
			new List<IAudioObserver>{PersistentSingleton<TouchManager>.INSTANCE, Singleton<MouseMouth>.INSTANCE});
	}

	public override void RepeatInstruction ()
	{
		Instruction();
	}

}
