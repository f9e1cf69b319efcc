/*
 * Waits until both the epic music clip and the 'now we have everything' speech have ended before
 * moving on. Start plays the music and, four seconds later, the speech. Each completion sets its
 * own flag and calls MyGoToNextScene. That method advances only once both flags are set, so
 * whichever finishes last triggers the scene change.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackForSnackScene : PlayScene<BackForSnackScene>
{
	public AudioClip EpicMusic;
	
	private bool mIsSpeechDone;
	private bool mIsMusicDone;
	
	private System.Collections.IEnumerator Start()
	{
		if (EpicMusic != null)
		{
			PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(EpicMusic, false, 0.5f);
			Invoke("OnMusicDone", EpicMusic.length);
		}
		else
		{
			mIsMusicDone = true;
		}
		
		yield return new WaitForSeconds(4f);
		
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_BackForSnack_NowWeHaveEverything",
			new List<IAudioObserver> { this });
	}
	
	public override void NotifyOnAudioFinish(AudioBox pAudioBox)
	{
		if (pAudioBox.Name == "Storyline_BackForSnack_NowWeHaveEverything")
		{
			mIsSpeechDone = true;
			Invoke("MyGoToNextScene", 0.5f);
		}
	}
	
	public void MyGoToNextScene()
	{
		if (mIsSpeechDone && mIsMusicDone)
		{
			mIsSpeechDone = mIsMusicDone = false;
			GoToNextScene();
		}
	}
	
	public void OnMusicDone()
	{
		mIsMusicDone = true;
		MyGoToNextScene();
	}
}
