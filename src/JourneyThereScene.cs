/*
 * The outbound counterpart of the return journey. Every 15 seconds, while the airship is away from
 * its destination, it queues the move prompt, an optional left-to-right hint and the blue building
 * line. Dropping the airship there triggers praise, and the next scene follows 3 seconds after
 * that praise ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JourneyThereScene : PlayScene<JourneyThereScene>
{
	[SerializeField]
	private JourneyAirship mAirship;
	[SerializeField]
	private bool mMentionDirection;
	
	protected override void Awake()
	{
		// Set before base.Awake so that the base setup already runs with the trial type.
		if (Economy.IsTrialVersion)
		{
			Type = PlaySceneType.JourneyThereTrial;
		}
		
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
		
		mAirship.OnDestinationReached += OnDestinationReached;
		
		InvokeRepeating("CheckDestionationReached", 0, 15);
	}
	
	public void OnDestinationReached()
	{
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Journey_GreatAirshipIsOnRight", new List<IAudioObserver> { this });
	}
	
	public void CheckDestionationReached()
	{
		if (!mAirship.DestinationWasReached)
		{
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Journey_PleaseMoveAirship");
			if(mMentionDirection)
			{
				PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Journey_FromLeftToRight");
			}
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Journey_TowardBlueBuilding");
		}
	}
	
	public override void NotifyOnAudioFinish(AudioBox pAudioBox)
	{
		if (pAudioBox.Name == "Storyline_Journey_GreatAirshipIsOnRight")
		{
			Invoke(GO_TO_NEXT_SCENE_METHOD, 3f);
		}
	}
}
