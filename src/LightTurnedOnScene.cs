/*
 * Clears the fog left by the firework while the mouse speaks three lines, turning toward the
 * camera or toward the Here and There points as lines start or end. Start sets up every line in
 * one pass, with five one-second silences between the second and third lines. When the last line
 * ends, the scene moves on.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightTurnedOnScene : PlayScene<LightTurnedOnScene>
{
	public FogMachine FogMachine;
	public Transform Here;
	public Transform There;
	public float InitFogDensity = 0.07f;
	public float DissolveFogTime = 10f;
	
	protected override void Start()
	{
		base.Start();
		// Setting the density first means the dissolve always starts from InitFogDensity and
		// reaches 0 after DissolveFogTime seconds.
		FogMachine.SetDensity(InitFogDensity);
		FogMachine.ChangeDensityOverTime(0, DissolveFogTime);
		
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
			PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
		Singleton<Mouse3D>.INSTANCE.Speak("Storyline_LightTurnedOn_SuchABigFireWork", new List<IAudioObserver> { this });
		
		Singleton<Mouse3D>.INSTANCE.Speak("Storyline_LightTurnedOn_LuckilyNoOneWasHarmed", new List<IAudioObserver> { this });
		
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
			PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
			PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
			PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
			PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
			PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
		Singleton<Mouse3D>.INSTANCE.Speak("Storyline_LightTurnedOn_DogsWereScaredOff", new List<IAudioObserver> { this });
	}
	
	public override void NotifyOnAudioPlay(AudioBox pAudioBox)
	{
		if (pAudioBox.Name == "Storyline_LightTurnedOn_SuchABigFireWork")
		{
			Singleton<Mouse3D>.INSTANCE.TurnToward(Camera.main.transform);
		}
		else if (pAudioBox.Name == "Storyline_LightTurnedOn_DogsWereScaredOff")
		{
			Singleton<Mouse3D>.INSTANCE.TurnToward(Camera.main.transform);
		}
	}
	
	public override void NotifyOnAudioFinish(AudioBox pAudioBox)
	{
		if (pAudioBox.Name == "Storyline_LightTurnedOn_LuckilyNoOneWasHarmed")
		{
			Singleton<Mouse3D>.INSTANCE.TurnToward(Here);
			// After 'no one was harmed' ends, the mouse looks Here, then There 2.5 s later.
			Invoke("TurnThere", 2.5f);
		} 
		else if (pAudioBox.Name == "Storyline_LightTurnedOn_DogsWereScaredOff")
		{
			GoToNextScene();
		}
	}
	
	public void TurnThere()
	{
		Singleton<Mouse3D>.INSTANCE.TurnToward(There);
	}
}
