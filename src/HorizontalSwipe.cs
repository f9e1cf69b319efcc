/*
 * Reports in MDiff how far, in pixels, the first touch or the mouse moved horizontally since the
 * previous frame while a swipe is held, and 0 otherwise. A press starts a swipe and a release ends
 * it, and mouse input is ignored on iPhone.
 */
using UnityEngine;

public class HorizontalSwipe : Swipe {
	#region Protected Variables
	protected float mDiff;
	protected float mX;
	protected float mNewX;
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
				mNewX = mX = Input.GetTouch (0).position.x;
				touchBegan = true;
			}
		}
		// A touch that began this frame takes priority, so a mouse reading in the same frame
		// cannot overwrite its start position.
		if (!touchBegan && Input.GetMouseButtonDown (0) && Application.platform != RuntimePlatform.IPhonePlayer) {
			mIsSwiping = true;
			mNewX = mX = Input.mousePosition.x;
		}

		if (mIsSwiping) {
			bool touchMoved = false;
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Moved) {
					mNewX = Input.GetTouch (0).position.x;
					touchMoved = true;
				}
			}
			if (!touchMoved && Input.GetMouseButton (0) && Application.platform != RuntimePlatform.IPhonePlayer) {
				mNewX = Input.mousePosition.x;
			}

			// Example: a press at x 100 and a move to 130 on the next frame give MDiff 30, while
			// the press frame itself gives 0.
			MDiff = mNewX - mX;
			mX = mNewX;
		} else {
			MDiff = 0;
		}

		if (Input.touchCount < 1 && Application.platform == RuntimePlatform.IPhonePlayer) {
			mIsSwiping = false;
		} else if (Input.GetMouseButtonUp (0) && Application.platform != RuntimePlatform.IPhonePlayer) {
			mIsSwiping = false;
		}
	}
}
