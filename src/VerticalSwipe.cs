/*
 * Vertical counterpart of the horizontal swipe: while a press on the first touch or the left mouse
 * button lasts, MDiff holds the change in y since the previous frame, and it is 0 when no swipe is
 * active.
 */
using UnityEngine;

public class VerticalSwipe : Swipe {
	#region Protected Variables
	protected float mDiff;
	protected float mY;
	protected float mNewY;
	protected bool mIsSwiping;
	#endregion

	#region Get & Set
	public float MDiff {
		get {
			return mDiff;
		}
		set {
			mDiff = value;
		}
	}
	#endregion

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bool touchBegan = false;
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {
				mIsSwiping = true;
				mNewY = mY = Input.GetTouch (0).position.y;
				touchBegan = true;
			}
		}
		if (!touchBegan && Input.GetMouseButtonDown (0) && Application.platform != RuntimePlatform.IPhonePlayer) {
			mIsSwiping = true;
			mNewY = mY = Input.mousePosition.y;
		}

		if (mIsSwiping) {
			bool touchMoved = false;
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Moved) {
					mNewY = Input.GetTouch (0).position.y;
					touchMoved = true;
				}
			}
			// If the touch did not move and the mouse is not held, mNewY keeps its old value and
			// the difference is 0.
			if (!touchMoved && Input.GetMouseButton (0) && Application.platform != RuntimePlatform.IPhonePlayer) {
				mNewY = Input.mousePosition.y;
			}

			MDiff = mNewY - mY;
			mY = mNewY;
		} else {
			MDiff = 0;
		}

		// On iPhone the swipe ends only once no touch remains; on other platforms only a mouse
		// release ends it.
		if (Input.touchCount < 1 && Application.platform == RuntimePlatform.IPhonePlayer) {
			mIsSwiping = false;
		} else if (Input.GetMouseButtonUp (0) && Application.platform != RuntimePlatform.IPhonePlayer) {
			mIsSwiping = false;
		}
	}
}
