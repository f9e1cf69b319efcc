using UnityEngine;
using System;

[AddComponentMenu("Scripts/Management/Touch Manager")]
public class TouchManager : PersistentSingleton<TouchManager>, IAudioObserver
{
	/// <summary>
	/// Objects on this layer are excluded from touch raycasts.
	/// </summary>
	public const int LAYER_NOT_TOUCHABLE = 8;
	
	public const string TOUCH_BEGAN = "OnTouchBegan";
	public const string TOUCH_MOVED = "OnTouchMoved";
	public const string TOUCH_ENDED = "OnTouchEnded";
	/// <summary>
	/// Replaced in Awake by a mask of every layer except LAYER_NOT_TOUCHABLE.
	/// </summary>
	private int mLayerMask = 1;

	//time between
	private float timeDifference;
	
	private Vector2 lastTouchPosition;
	
	#region Interpolation
	private static bool sAllowInterpolation;
	/// <summary>
	/// Spacing in centimetres between extra raycasts along a fast move.
	/// </summary>
	private static float sInterpolationStepCm = 0.25f;

	private static Vector2 sTouchPosition;
	public static Vector2 TouchPosition {
		get {
			return sTouchPosition;
		}
	}
	
	private static bool sIsTouched;
	public static bool IsTouched {
		get {
			return sIsTouched;
		}
	}

	private static bool sAllowedToTouch = true;
	public static bool AllowedToTouch {
		get {
			// Input is refused while a lock time remains, outside a game or while paused, whatever
			// sAllowedToTouch holds.
			if (sLockFor > 0 || !App.InGame || App.SPaused) {
				return false;
			}
			return sAllowedToTouch;
		}
		set {
			sAllowedToTouch = value;
		}

	}
	
	private static float sAudioStartTime;
	private static bool sLockForAudio;

	/// <summary>
	/// Determines whether or not the TouchManager allows user input. 
	/// Setting this variable to a number greater than 0 will cause a delay.
	/// </summary>
	private static float sLockFor = 0f;
	
	private static bool sTouchEnded = false;
	public static bool TouchEnded {
		get {
			return sTouchEnded;
		}
		set {
			sTouchEnded = value;
		}
	}

	/// <summary>
	/// Ray from touch position on screen.
	/// </summary>
	Ray mRay;

	/// <summary>
	/// Result of touch raycast.
	/// </summary>
	static RaycastHit sHit;
	public static RaycastHit Hit {
		get {
			return sHit;
		}
	}
	#endregion

	string mRayMessage = string.Empty;

	public static Action OnTouchEnded; 

	#region Properties
	public int NotTouchableLayerMask {
		get {
			return mLayerMask;
		}
	}

	private static int mIgnoreRayMask = -1;
	public static int IgnoreRayMask {
		get {
			// Built once: every layer except layer 2.
			if (mIgnoreRayMask == -1) {
				mIgnoreRayMask = 1 << 2;
				mIgnoreRayMask = ~mIgnoreRayMask;
			}
			return mIgnoreRayMask;
		}
	}
	#endregion
	
	protected override void Awake()
	{
		// Registers this instance before the base Awake would.
		Singleton<TouchManager>.instance = this;
		// Convert to layermask
		mLayerMask = 1 << LAYER_NOT_TOUCHABLE;
		// Inverts so the raycast hits everything but the not-touchable layer.
		mLayerMask = ~mLayerMask;
	}
	
	private void Update()
	{
		// Manage locking
		if (sLockFor > 0) {
			// The lock counts down in real frame time; the audio flag clears only once it reaches
			// zero.
			sLockFor -= Time.deltaTime;
		} else {
			sLockForAudio = false;
		}
		
		if (Input.touchCount > 0) {
			sIsTouched = true;
			
			// Get touch position
			sTouchPosition = Input.GetTouch(0).position;
			
			// Register raycast message
			if ( Input.GetTouch(0).phase == TouchPhase.Began ) {
				mRayMessage = TOUCH_BEGAN;
			} else if ( Input.GetTouch(0).phase == TouchPhase.Moved ) {
				mRayMessage = TOUCH_MOVED;
			} else if ( Input.GetTouch(0).phase == TouchPhase.Ended ) {
				// Ended is reported both through the flag and the static action before the raycast
				// message.
				sTouchEnded = true;
				if (OnTouchEnded != null) {
					OnTouchEnded();
				}
				mRayMessage = TOUCH_ENDED;
			} else if ( Input.GetTouch(0).phase == TouchPhase.Stationary) {
				mRayMessage = "OnTouchStaying";
			} else {
				// Canceled touches send no message.
				mRayMessage = string.Empty;
			}
			
			// Interpolate Touch movement
			if (sAllowInterpolation && mRayMessage == TOUCH_MOVED) {
				InterpolateTouches();
			}
			
			// Do the raycast
			if (AllowedToTouch && mRayMessage != string.Empty) {
				DoRaycast(mRayMessage, sTouchPosition);
			}
		} else {
			sIsTouched = false;
			sTouchEnded = false;
			// Reset so interpolation does not bridge from the previous touch to the next one.
			lastTouchPosition = Vector2.zero;
		}
	}
	
	/// <summary>
	/// The default step of float.MaxValue yields zero extra steps, so enabling without a step has
	/// no effect.
	/// </summary>
	public static void SetAllowInterpolation(bool pAllowed, float pInterpolationStepCm = float.MaxValue) {
		sAllowInterpolation = pAllowed;
		sInterpolationStepCm = pInterpolationStepCm;
	}
	
	private void InterpolateTouches() {
		// A zero last position means no earlier sample in this touch, so the first move only
		// records a position.
		if (lastTouchPosition != Vector2.zero) {
			// Determine pixel distance between last and current touch positions
			float pixelDistance = Vector2.Distance(sTouchPosition, lastTouchPosition);
			
			// Determine the cm distance
			float cmDistance = MyMath.PixelsToCentimetres(pixelDistance);
			
			// Determine how much steps there should be
			int steps = (int)(cmDistance / sInterpolationStepCm);
			
			// Determine touch position direction vector
			Vector2 touchDir = (sTouchPosition - lastTouchPosition).normalized;
			
			// Interpolate with raycaats
			float distance = 0;
			float distanceStep = MyMath.CentimetresToPixels(sInterpolationStepCm);
			// The extra raycasts honour the same lock as the current position's raycast.
			for (int i = 0; i < steps && AllowedToTouch; i++) {
				// Starts at the last position itself; the current position is cast separately
				// afterwards.
				distance = i * distanceStep;
				DoRaycast(TOUCH_MOVED, ( lastTouchPosition + distance * touchDir ) );
			}
		}
		lastTouchPosition = sTouchPosition;
	}
	
	private void DoRaycast(string pMessage, Vector2 pTouchPosition) {
		// Do raycast
		mRay = Camera.main.ScreenPointToRay(pTouchPosition);
		if (Physics.Raycast(mRay, out sHit, Mathf.Infinity, mLayerMask)) {
			// Receivers without the method are ignored.
			sHit.transform.SendMessage(pMessage, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public static void LockFor(float pSeconds) {
		// Only extends the lock, never shortens it.
		if (sLockFor < pSeconds) {
			sLockFor = pSeconds;
		}
	}
	
	public static void ResetLockFor() {
		sLockFor = 0f;
	}
	
	/// <summary>
	/// Clears every lock and interpolation so a new scene starts with touch enabled.
	/// </summary>
	public void OnLoadScene() {
		ResetLockFor();
		AllowedToTouch = true;
		sAllowInterpolation = false;
	}
	
	#region Implements IAudioObserver
	public void NotifyOnAudioPlay (AudioBox pAudioBox)
	{
		// Locks input for the whole clip length and remembers when playback began.
		if (pAudioBox.Clip != null) {
			sAudioStartTime = Time.time;
			LockFor(pAudioBox.Clip.length);
			sLockForAudio = true;
		}
	}
	
	public void NotifyOnAudioFinish (AudioBox pAudioBox)
	{
		AudioInterrupted(pAudioBox.Clip, Time.time - sAudioStartTime);
	}
	#endregion
	
	/// <summary>
	/// Audio will be sent here on the finish.
	/// In a case of an interrupt, it will be called with number of seconds listened.
	/// </summary>
	/// <param name='pClip'>
	/// Audio clip.
	/// </param>
	/// <param name='pSecondsPlayed'>
	/// How much seconds has been played until the interrupt.
	/// </param>
	public void AudioInterrupted(AudioClip pClip, float pSecondsPlayed) {
		// Acts only while the audio lock is still active; once the lock has expired the flag is
		// already cleared.
		if (pClip != null && sLockForAudio && pSecondsPlayed > 0) {

			// Number of seconds not listened
			float toUnlock = pClip.length - pSecondsPlayed;
			
			// Only if unlocking is needed
			if (toUnlock > 0) {
				sLockFor -= toUnlock;
				if (sLockFor < 0) {
					sLockFor = 0;
				}
			}
			
			sLockForAudio = false;
		}
	}
}
