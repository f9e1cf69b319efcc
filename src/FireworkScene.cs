/*
 * Stages the dark room in which a lit match turns out to be a firework. Start queues the opening
 * lines and observes two of them. From there, audio callbacks drive a timed chain of Invoke calls:
 * match, firework, the 'oh no' panic, darkness and a closing line that leads to the next scene.
 * The write-only mSwitchedOn swaps the lit and unlit object sets, and Update fades the puppies out
 * while the panic is on.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireworkScene : PlayScene<FireworkScene>
{
	public const string NO_ANIM = "no_anim";
	public const string MATCH_ANIM = "match";
	public const string FIREWORK_ANIM = "firework";
	
	public AudioClip DogCry1;
	public AudioClip DogCry2;
	
	public GameObject LightDependent;
	public GameObject LightIndependent;
	public GameObject LightDependentMouse;
	public GameObject DogsEyes;
	public Transform[] HereThere;
	
	public Transform LightSwitch;
	public Turning MouseEyesTurning;
	
	public Animator LightAnimator;
	public AudioClip MatchSound;
	public AudioClip Firework;
	public float TargetFogDensity = 0.07f;
	
	public Animator AfraidPuppeisAnim;
	public Animator SquibAnimator;
	public Puppy[] Puppies;
	
	public FogMachine FogMachine;
	
	/// <summary>
	/// True shows the mouse's light-dependent renderers and the LightDependent group and hides
	/// LightIndependent; false does the reverse. Only the renderers are toggled, so the mouse
	/// object itself stays active.
	/// </summary>
	private bool mSwitchedOn {
		set 
		{
			Renderer[] rs = LightDependentMouse.GetComponentsInChildren<Renderer>();
			for (int i = 0; i < rs.Length; i++)
			{
				rs[i].enabled = value;
			}
			
			LightDependent.SetActive(value);
			LightIndependent.SetActive(!value);
		}
	}
	
	private bool mPanicOn;
	private float mShutUpTimer;
	private int mHereThereIndex;
				
	protected override void Awake()
	{
		base.Awake();
		// Starting at the last index makes the first ++mHereThereIndex in MouseTailWhip wrap to 0;
		// with three points, index 2 becomes 3 % 3 = 0.
		mHereThereIndex = HereThere.Length - 1;
	}
	
	protected override void Start()
	{
		base.Start();
		
		mSwitchedOn = false;
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Firework_SoDarkHere");
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(DogCry1);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(DogCry2);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Firework_CalmDownIHaveCandles", new List<IAudioObserver> { this });
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
			PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Firework_LetThereBeLight", new List<IAudioObserver> { this });
	}
	
	private void Update()
	{
		if (mPanicOn)
		{
			// Dividing by ten makes the lerp factor reach 1 after about ten seconds, so volume
			// falls from 0.8 to 0 and then stays at 0, because Lerp clamps the factor.
			mShutUpTimer += Time.deltaTime / 10f;
			for (int i = 0; i < Puppies.Length; i++)
			{
				Puppies[i].ASource.volume = Mathf.Lerp(0.8f, 0, mShutUpTimer);
			}
		}
	}
	
	public override void NotifyOnAudioPlay(AudioBox pAudioBox)
	{
		if (pAudioBox.Name == "Storyline_Firework_CalmDownIHaveCandles")
		{
			Invoke("TurnForCandles", 3.1f);
		}
		else if (pAudioBox.Name == "Storyline_Firework_OhNo")
		{
			SquibAnimator.Play("squibStart");
		}
	}
	
	public override void NotifyOnAudioFinish(AudioBox pAudioBox)
	{
		if (pAudioBox.Name == "Storyline_Firework_LetThereBeLight")
		{
			mSwitchedOn = true;
			
			// Play the match sound
			PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(MatchSound);
			
			// Play match animation
			LightAnimator.CrossFade(MATCH_ANIM, 0.02f);
			
			// Start the firework
			Invoke("StartFirework", MatchSound.length - 0.3f);
			
			// Match runs 1.4 s after the match sound starts, and StartFirework runs 0.3 s before
			// that sound ends.
			Invoke("Match", 1.4f);
		}
		else if (pAudioBox.Name == "Storyline_Firework_OhNo")
		{
			Singleton<Mouse3D>.INSTANCE.Animator.speed = 2.5f;
			Singleton<Mouse3D>.INSTANCE.MyTurning.TurnSpeedFactor *= 2.5f;
			Singleton<Mouse3D>.INSTANCE.TurnToward(Camera.main.transform);
			// Play tail whipping animation here
			InvokeRepeating("MouseTailWhip", 0, (Firework.length - 1) / HereThere.Length);
			
			for (int i = 0; i < Puppies.Length; i++)
			{
				Puppies[i].Animator.speed = 2;
				Puppies[i].WalkingAnim();
			}
			mPanicOn = true;
			AfraidPuppeisAnim.Play("afraidPuppies");
			
		}
		else if (pAudioBox.Name == "Storyline_Firework_FireworkNotACandle")
		{
			MouseEyesTurning.TurnToward(LightSwitch);
			Invoke(GO_TO_NEXT_SCENE_METHOD, 2f);
		}
	}
	
	public void StartFirework()
	{
		// Play firework sound
		PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(Firework);
		LightAnimator.CrossFade(FIREWORK_ANIM, 0.2f);
		FogMachine.ChangeDensityOverTime(TargetFogDensity, Firework.length + 2);
		
		// Darkness falls just before the sound ends, and the closing line comes 2.5 s after it,
		// once the fog change of length + 2 s is over.
		Invoke("EndOfFirework", Firework.length - 0.3f);
		Invoke("ItWasAFirework", Firework.length + 2.5f);
		
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
			PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_Firework_OhNo", new List<IAudioObserver> { this });
	}
	
	public void MouseTailWhip()
	{
		Singleton<Mouse3D>.INSTANCE.PlayAnim(Mouse3D.TAILWAVE_ANIM, 0.02f);
		Singleton<Mouse3D>.INSTANCE.TurnToward(HereThere[++mHereThereIndex % HereThere.Length]);
	}
	
	public void TurnForCandles()
	{
		// A point mirrored through the mouse away from the camera: the mouse position plus the
		// camera-to-mouse vector, so the eyes look away from the viewer.
		Vector3 awayDir = Singleton<Mouse3D>.INSTANCE.Trans.position + (
			(Singleton<Mouse3D>.INSTANCE.Trans.position - Camera.main.transform.position));
		MouseEyesTurning.TurnToward(awayDir);
		
		// This play clapping animation till the next audio is played
		Singleton<Mouse3D>.INSTANCE.Animator.Play(Mouse3D.CLAPPING_ANIM, -1, 0.45f);
		// Speed 0 freezes the clap at 45% of the clip; Match later sets speed 0.2 so it resumes
		// slowly.
		Singleton<Mouse3D>.INSTANCE.Animator.speed = 0;
	}
	
	public void Match()
	{
		mSwitchedOn = true;
		
		// speed up match hand clapping
		Singleton<Mouse3D>.INSTANCE.Animator.speed = 0.2f;
	}
	
	public void EndOfFirework()
	{
		DogsEyes.SetActive(false);
		MouseEyesTurning.transform.Rotate(new Vector3(0, 180, 0));
		FogMachine.Darken();
		mSwitchedOn = false;
	}
	
	public void ItWasAFirework()
	{
		// The tail whipping started on the 'oh no' line ends before the last line.
		CancelInvoke("MouseTailWhip");
		Singleton<Mouse3D>.INSTANCE.Speak("Storyline_Firework_FireworkNotACandle", new List<IAudioObserver> { this });
	}
}
