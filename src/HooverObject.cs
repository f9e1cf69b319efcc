/*
 * A touchable item that the player picks for sucking. The first touch on any instance claims a
 * shared static flag, reports the object to its subtask, and resizes the object, places it at the
 * touch point and starts the hoover. Once the hoover is ready, the object glides to the sucking
 * spot and is destroyed on entering its trigger, which frees the flag.
 */
using System;
using UnityEngine;

[AddComponentMenu("Scripts/Games/Hoover/Hoover Object")]
public class HooverObject : FirstScript, ITouchable {

	public static bool sChosenByGod = false;
	private bool mChosen;
	public string mRightSpotName = "No spot";
	private static bool sSomeChosen = false;
	private GameObject mSuckingSpot;

	private Vector3 mStartPosition;
	public float mSuckingSpeed = 0.5f;
	public float mSuckingAcceleration = 0.05f;

	private float mTimer;

    protected HooverSubtask mSubtask;
    public HooverSubtask Subtask
    {
        get { return mSubtask; }
        set { mSubtask = value; }
    }

	void Start ()
	{
		// Every instance's Start clears the shared flag, so spawning objects resets any earlier
		// choice.
		sSomeChosen = false;
		mChosen = false;

		mSuckingSpot = HooverAnimationStateMachine.INSTANCE.mSuckingSpot;

        if (mSubtask == null)
        {
            mSubtask = (HooverSubtask)Singleton<HooverGame>.INSTANCE.CurrentTask.CurrentSubtask;
        }
	}

	void Update(){
		if (mChosen && HooverAnimationStateMachine.INSTANCE.MHooverReady) {
			MoveTowardSuckingSpot ();
		}
	}

	public void OnTouchBegan ()
	{
		if (!sSomeChosen && !sChosenByGod) {
			// OnTouchMoved also lands here, so dragging onto an object selects it too.
			sSomeChosen = mChosen = true;
			Subtask.SuckingObject(gameObject);			
			
			SuckMe(TouchManager.TouchPosition);
		}
	}

	float MaxValue(float p1, float p2, float p3){
		float max12 = p1 > p2 ? p1:p2;
		return max12 > p3 ? max12:p3;
	}

	void MoveTowardSuckingSpot(){
				// Speed grows by the acceleration fraction each frame (0.5, 0.525, 0.55125), and
				// the accumulated timer is the Lerp factor, which Lerp clamps at 1 so the object
				// stops on the spot.
				mSuckingSpeed += mSuckingSpeed * mSuckingAcceleration;
				mTimer += Time.deltaTime * mSuckingSpeed;
				transform.position = Vector3.Lerp (mStartPosition, mSuckingSpot.transform.position, mTimer);
	}

	void OnTriggerEnter(Collider pOther){

		if (pOther.tag == "SuckingSpot" && mChosen) {
			OnObjDestroy();
		}
	}

	void OnObjDestroy(){

		mChosen = sSomeChosen = false;

		HooverAnimationStateMachine.INSTANCE.SwitchHooverOff ();

		HooverAnimationStateMachine.INSTANCE.OutOfScene ();
		Destroy (gameObject);
	}

	public void OnTouchMoved(){
		OnTouchBegan ();
	}

	public void OnTouchEnded(){
	}

	public void SuckMe(Vector2 pScreenPoint){

		sSomeChosen = mChosen = true;

		Vector3 v3MyBound = gameObject.collider.bounds.extents;
		float rBound = Singleton<HooverGame>.INSTANCE.RefHooverableObject.renderer.bounds.extents.x;

		// Scales the largest collider half-extent to the reference renderer's x half-extent: 0.5
		// over 2 gives 0.25.
		float approxScale = rBound / MaxValue(v3MyBound.x, v3MyBound.y, v3MyBound.z);	
		transform.localScale = new Vector3(transform.localScale.x * approxScale, transform.localScale.y * approxScale, transform.localScale.z * approxScale);

		// The touch is projected at the camera's distance to "cameraFocus"; kinematic keeps
		// physics from moving the object during the Lerp.
		float distance = Vector3.Distance(GameObject.Find("cameraFocus").transform.position, Camera.main.transform.position);
		mStartPosition = Camera.main.ScreenToWorldPoint(new Vector3(pScreenPoint.x, pScreenPoint.y, distance));

		transform.position = mStartPosition;
		gameObject.rigidbody.isKinematic = true;
		HooverAnimationStateMachine.INSTANCE.StartHoovering(pScreenPoint);
	}
}
