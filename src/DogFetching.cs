/*
 * Update walks the dog toward mTarget at MoveSpeed and turns it to face that target, while the
 * stick calls the public methods to change the target and play barks and animations. Reaching the
 * stick during a fetch puts the stick in the mouth and retargets GoodDogSpot; reaching that spot
 * seats the dog and clears the fetch, move and look flags. Timed Invoke calls make the nose blink.
 */
using UnityEngine;

public class DogFetching : FirstScript
{
	public AudioClip Bark1;
	public AudioClip Bark2;
	public AudioClip Bark3;
	
	public FetchStick Stick;
	public GameObject GoodDogSpot;
	public Puppy Puppy;
	public Material NoseMat;
	public Material NormalNose;
	public Material WorkingNose;
	
	public float MoveSpeed = 4f;
	
	[HideInInspector]
	public bool IsAporting=false;
	
	protected bool mLookAtReducedAxes=false;
	protected GameObject mTarget;
	protected bool mLookAt=false;
	protected bool mMove=false;
	protected bool mWhichBark=false;

	public bool LookAtReducedAxes
	{
		set
		{
			// Turning reduced-axis looking on also turns looking on; turning it off leaves mLookAt
			// as it was.
			if (value)
				mLookAt = value;
			
			mLookAtReducedAxes = value;
		}
		get
		{
			return mLookAtReducedAxes;
		}
	}
	
	public bool WhichBark
	{
		get
		{
			// Each read flips the flag, so reads alternate true, false, true; MoveHere uses this
			// to switch between two barks.
			mWhichBark = !mWhichBark;
			
			return mWhichBark;
		}
	}
	
	private void Start()
	{
		//set this dog	
		Stick.Dog = this;
		mTarget = Stick.gameObject;
		NoseMat.color = NormalNose.color;
	}
	
	private void Update()
	{
		if (mMove)
		{
			var step = MoveSpeed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, mTarget.transform.position, step);
			// This tiny threshold is reached because MoveTowards lands exactly on the target once
			// the remaining distance is within one step.
			if (Vector3.Distance(transform.position, mTarget.transform.position) < 0.00001f)
			{
				if (mTarget == GoodDogSpot)
					AtGoodDogSpot();
				else if (IsAporting)
				{
					Stick.IsInMouth = true;
					mTarget = GoodDogSpot;
				}
				else					
					mLookAt = mMove = false;
			}
		}
		
		if (mLookAt)
		{
			var targetPos = mTarget.transform.position;
			// The dog's own height is kept, so it turns only around the vertical axis.
			if (LookAtReducedAxes)
				targetPos.y = transform.position.y;
			
			transform.LookAt(targetPos);
		}
	}
	
	public virtual void LookAport()
	{
		Puppy.PlayStayAnim();	
		Puppy.TailWavingAnim();	
		PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(Bark2,false,0.5f);
		if (!Stick.IsInMouth)
		{
			Puppy.Bark();
		}
		mTarget = Stick.gameObject;
		LookAtReducedAxes = true;
		IsAporting = true;
	}
	
	public virtual void Aport()
	{
		IsAporting = true;
		mLookAtReducedAxes = false;
		MoveHere(Stick.gameObject);
	}
	
	public virtual void MoveHere(GameObject pObj)
	{
		if (WhichBark)
			PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(Bark3,false,0.5f);
		else
			PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(Bark2,false,0.5f);
		
		if (!Stick.IsInMouth)
		{
			Puppy.Bark();
		}
		
		Puppy.PlayAnim(Puppy.TAIL_NOANIM, 0.02f);
		Puppy.WalkingAnim();
		
		mMove = true;
		mLookAt = true;
		mTarget = pObj;
	}
	
	public virtual void PrepareMove()
	{
		ChangeNose();
		Invoke("ChangeNose", 0.4f);
		Invoke("ChangeNose", 0.8f);
		Puppy.PlayEndAnim();
		Puppy.PlayAnim(Puppy.TAIL_NOANIM, 0.02f);
		mLookAtReducedAxes = true;
	}
	
	protected virtual void AtGoodDogSpot()
	{
		PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(Bark1,false,0.5f);
		if (!Stick.IsInMouth)
		{
			Puppy.Bark();
		}
		Puppy.SitAnim();
		Puppy.PlayAnim(Puppy.TAIL_NOANIM, 0.02f);
		transform.position = GoodDogSpot.transform.position;
		transform.rotation = GoodDogSpot.transform.rotation;
		IsAporting = mLookAt = mMove = false;
	}
	
	public virtual void ChangeNose()
	{
		// Changing to the working colour schedules a change back 0.2 seconds later, so each call
		// gives one blink; PrepareMove's three timed calls give three blinks.
		if (NoseMat.color == NormalNose.color)
		{
			NoseMat.color = WorkingNose.color;
			Invoke("ChangeNose", 0.2f);
		}
		else
		{
			NoseMat.color = NormalNose.color;	
		}
	}
}
