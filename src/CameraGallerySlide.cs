/*
 * Animates the main camera between gallery subtasks. Slide moves it from its starting position
 * toward mRight, then it jumps to mLeft, starts the next subtask and slides back to the start.
 * Start records that starting position and disables the component, so Update only runs while a
 * slide is in progress.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Games/Gallery/Camera Gallery Slide")]
public class CameraGallerySlide : FirstScript
{
    public GameObject mLeft;
    public GameObject mRight;
    public float mSlideSpeed = 0.7f;
    public float mEpsilon = 0.3f;

    private Vector3 mOrigin;
    private Vector3 mFrom, mTo;
    private bool mAfterHop;
    private float mTimer;
    private bool mSlide;
    private Task mTask;

    void Start()
    {
        enabled = false;
        mOrigin = transform.position;
    }

    void Update()
    {
        if (mSlide)
        {
            mTimer += Time.deltaTime;
        	// Lerp clamps its factor to 1, so with mSlideSpeed 0.7 a leg takes about 1.43 seconds,
        	// and the mEpsilon check ends it once within 0.3 units.
        	transform.position = Vector3.Lerp(mFrom, mTo, mTimer * mSlideSpeed);

	        if (Vector3.Distance(transform.position, mTo) <= mEpsilon)
            {
        		if (mAfterHop)
                {
                    // The second leg snaps exactly to the start, so an early stop from mEpsilon
                    // leaves no drift.
                    transform.position = mOrigin;
                    mSlide = false; mAfterHop = false;
                    enabled = false;
            	}
                else
                {
            		Hop();
            		mAfterHop = true;
            	}
        	}
        }
    }

    public void Slide(Task pTask)
    {
        mTask = pTask;
        mTo = mRight.transform.position;
        mFrom = mOrigin;
        mTimer = 0;
        mSlide = true;
        enabled = true;
    }

    private void Hop()
    {
    	mFrom = mLeft.transform.position;
    	transform.position = mFrom;
    	mTo = mOrigin;
    	mTimer = 0;
        mTask.NextSubtask();
        TouchManager.AllowedToTouch = true;
    }
}
