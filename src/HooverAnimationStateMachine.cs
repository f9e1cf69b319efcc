/*
 * Drives the hoover's appearance through Animator flags. A touch point picks one of four quadrant
 * flags, the matching Finish method clears that flag and hides the hoover, and "out" plays its
 * exit. A static instance set in Awake gives other objects access. MHooverReady, switched by
 * SwitchHooverOn and SwitchHooverOff, gates HooverObject's movement toward mSuckingSpot.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;

[AddComponentMenu("Scripts/Games/Hoover/Hoover Animation State Machine")]
public class HooverAnimationStateMachine : FirstScript
{
    protected static HooverAnimationStateMachine iNSTANCE;
    public static HooverAnimationStateMachine INSTANCE
    {
        get { return iNSTANCE; }
    }

	protected bool mHooverReady;
	public bool MHooverReady {
		get {
			return mHooverReady;
		}
	}

	public GameObject mSuckingSpot;

	protected Animator animator;

	public AudioClip mHooverStartAndStopAudio;

	void Awake ()
	{
		iNSTANCE = this;

	}

	// Use this for initialization
	void Start ()
	{
		// The animator is fetched before the object hides itself; the hoover stays inactive until
		// StartHoovering reactivates it.
		animator = GetComponent<Animator>();
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void StartHoovering(Vector2 pScreenPoint){
		gameObject.SetActive (true);
		float prostredekHeight = Screen.height * 0.5f;
		float prostredekWidth = Screen.width * 0.5f;

		// Screen coordinates start bottom-left, so the branches pick the quadrant opposite the
		// touch: a touch at (900, 600) on a 1280 by 720 screen passes both tests and sets BL.
		if (pScreenPoint.x >= prostredekWidth) {
			if(pScreenPoint.y >= prostredekHeight)
			{
				ShowInBottomLeft();
			}
			else {
				ShowInTopLeft();
			}
		}
		else {
			if(pScreenPoint.y >= prostredekHeight)
			{
				ShowInBottomRight();
			}
			else {
				ShowInTopRight();
			}
		}
	}

	public void SwitchHooverOn(){
		mHooverReady = true;
	}

	public void SwitchHooverOff(){
		mHooverReady = false;
	}

	public void StopHooverMove(){
		animator.SetBool ("out", false);
		gameObject.SetActive (false);
	}

	public void OutOfScene(){
		animator.SetBool ("out", true);
	}

	public void TopRightFinish(){
		StopHooverMove ();
		animator.SetBool ("TR", false);
	}

	public void TopLeftFinish(){
		StopHooverMove ();
		animator.SetBool ("TL", false);
	}

	public void BottomRightFinish(){
		StopHooverMove ();
		animator.SetBool ("BR", false);
	}

	public void BottomLeftFinish(){
		StopHooverMove ();
		animator.SetBool ("BL", false);
	}

	public void ShowInTopLeft(){
		StartHoover ();
		animator.SetBool ("TL", true);
	}

	public void ShowInTopRight(){
		StartHoover ();
		animator.SetBool ("TR", true);
	}

	public void ShowInBottomLeft(){
		StartHoover ();
		animator.SetBool ("BL", true);
	}

	public void ShowInBottomRight(){
		StartHoover ();
		animator.SetBool ("BR", true);
	}

	public void StartHoover(){
		PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(mHooverStartAndStopAudio,false, 1f);
		// Touch stays blocked from the moment the hoover appears; HooverSubtask turns it back on
		// after its instruction audio.
		TouchManager.AllowedToTouch = false;
	}


}
