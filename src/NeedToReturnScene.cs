/*
 * The mouse says it must return while, every 1.5 seconds, a random dog plays a random tail-waving,
 * head-up or head-no animation. The next scene follows 2 seconds after the line ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class NeedToReturnScene : PlayScene<NeedToReturnScene>
{
	[SerializeField]
	private Puppy[] mDogs;
	private static string[] sActions = new string[] {Puppy.TAIL_WAVING_ANIM, Puppy.HEAD_UP_ANIM, Puppy.HEAD_NO_ANIM };
	
	protected override void Start()
	{
		base.Start();
		
		Singleton<Mouse3D>.INSTANCE.Speak("Storyline_NeedToReturn_IamMoronINeedToReturn", new List<IAudioObserver> { this });
		
		InvokeRepeating("InvokeSomeDogAction", 0, 1.5f);
	}
	
	public void InvokeSomeDogAction()
	{
		mDogs[Rand.Int(0, mDogs.Length)].PlayAnim(sActions[Rand.Int(0, sActions.Length)], 0.02f);
	}
	
	public override void NotifyOnAudioFinish(AudioBox pAudioBox)
	{
		if (pAudioBox.Name == "Storyline_NeedToReturn_IamMoronINeedToReturn")
		{
			Invoke(GO_TO_NEXT_SCENE_METHOD, 2);
		}
	}
}
