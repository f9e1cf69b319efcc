/*
 * The player drags the stick out of the dog's mouth and releases it to throw it at a point on
 * BackPlain. The stick then flies there, spinning, and calls Dog.Aport 0.4 seconds after it lands.
 */
using UnityEngine;

/// <summary>
/// Fetch stick.
/// </summary>
public class FetchStick : DragAndDrop
{
	public DogFetching Dog;
	public float EndangeredReactionRepeat = 7f;
	public float ThrowSpeed = 7f;
	public GameObject BackPlain;
	public GameObject SpotInMouth;
	public Vector3 Rotate;
	
	private float mLastEndangeredReactionTime;
	
	private bool mIsInMouth;
	
	private Vector3 mTarget;
	
	#region Properties
	
	public bool IsInMouth
	{
		set
		{
			// Parenting to SpotInMouth and copying its pose makes the stick follow the dog; false
			// detaches it where it is.
			if (value)
			{
				transform.parent = SpotInMouth.transform;
				transform.position = transform.parent.position;
				transform.rotation = transform.parent.rotation;
			}
			else
			{
				transform.parent = null;	
			}
			mIsInMouth = value;
		}
		get
		{
			return mIsInMouth;	
		}
	}
	
	public bool IsThrown = false;
	
	#endregion
	
	private void Awake()
	{
		IsInMouth = true;	
	}
	
	/// <summary>
	/// Start
	/// </summary>
	public override void Start()
	{
		base.Init();
		mTarget = BackPlain.collider.bounds.center;
	}
	
	/// <summary>
	/// This function is called every frame.
	/// </summary>
	public override void Update()
	{
		// Base drag handling runs only while the stick is not flying.
		if (!App.Paused)
		{
			if (IsThrown)
			{
				var step = ThrowSpeed * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, mTarget, step);
				transform.Rotate(Rotate);
				if (Vector3.Distance(transform.position, mTarget) < 0.00001f)
				{
					IsThrown = false;
					Dog.ChangeNose();
					Dog.Invoke("Aport", 0.4f);
				}
				
			}
			else
				base.Update();
		}
	}
	
	/// <summary>
	/// Touch began call.
	/// </summary>
	public override void OnTouchBegan()
	{
		// A grab is refused while any object is held, while the stick flies, or while the dog is
		// still fetching.
		if (!SomeChosen && !IsThrown && !Dog.IsAporting && enabled)
		{
			IsInMouth = false;
			Dog.LookAport();
			SomeChosen = mFollow = true;
		}
	}
	
	/// <summary>
	/// No more touch on me call.
	/// </summary>
	public override void NoMoreTouchOnMe()
	{
		if (!IsThrown && !IsInMouth && enabled)
		{
			SomeChosen = mFollow = false;
			IsThrown = true;
			var rayRelPos =  Camera.main.ScreenToViewportPoint(new Vector3(TouchManager.TouchPosition.x, TouchManager.TouchPosition.y, 0));
			// The touch is clamped to the 0..1 viewport range so that the target stays inside the
			// plain.
			if (rayRelPos.x > 1f)
				rayRelPos.x = 1f;
			else if (rayRelPos.x < 0f)
				rayRelPos.x = 0f;
			if (rayRelPos.y > 1f)
				rayRelPos.y = 1f;
			else if (rayRelPos.y < 0f)
				rayRelPos.y = 0f;
			
			var sizes = BackPlain.collider.bounds;
			// X is mirrored: a release at viewport x 0.25 over a plain from 0 to 8 gives 0 +
			// 0.75*8 = 6, while y maps directly.
			mTarget = new Vector3(sizes.min.x + (1f-rayRelPos.x)*sizes.size.x,
									sizes.min.y + rayRelPos.y*sizes.size.y,
									sizes.center.z);

			Rotate = new Vector3(0, Rand.Int(-10, 11), Rand.Int(-10, 11));
			
			Dog.PrepareMove();
		}
	}
	
	private void OnTriggerEnter(Collider pCol)
	{
		// The mouse reacts only when it touches a flying stick while no audio plays and at least
		// EndangeredReactionRepeat seconds have passed since its last reaction.
		if (pCol.gameObject == Singleton<Mouse3D>.INSTANCE.gameObject && IsThrown && 
			!PersistentSingleton<AudioManager>.INSTANCE.IsPlaying &&
			Time.time - mLastEndangeredReactionTime > EndangeredReactionRepeat)
		{
			if (Rand.Bool())
				Mouse3D.SpeakS("FetchInterlude_StickWrong1", null, string.Empty, 0f);
			else
				Mouse3D.SpeakS("FetchInterlude_StickWrong2", null, Mouse3D.TAILWAVE_ANIM, 0f);
			mLastEndangeredReactionTime = Time.time;
		}
	}
}
