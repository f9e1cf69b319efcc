/*
 * Every 15 seconds, starting at once, asks the player to move the airship toward the orange
 * planet, but only while it is not at its destination. A release there plays a confirmation line,
 * and the next scene loads 3 seconds after that line ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class JourneyBackScene : PlayScene<JourneyBackScene>
{
	[SerializeField]
	private JourneyAirship mAirship;
	
	protected override void Start()
	{
		base.Start();
		
		mAirship.OnDestinationReached += OnDestinationReached;
		
		InvokeRepeating("CheckDestionationReached", 0, 15);
	}
	
	public void OnDestinationReached()
	{
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Journey_AirshipIsOnLeft", new List<IAudioObserver> { this });
	}
	
	public void CheckDestionationReached()
	{
		if (!mAirship.DestinationWasReached)
		{
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Journey_PleaseMoveAirship");
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Journey_TowardOrangePlanet");
		}
	}
	
	public override void NotifyOnAudioFinish(AudioBox pAudioBox)
	{
		if (pAudioBox.Name == "Storyline_Journey_AirshipIsOnLeft")
		{
			Invoke(GO_TO_NEXT_SCENE_METHOD, 3f);
		}
	}
}
