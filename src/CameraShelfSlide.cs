/*
 * Runs a camera shuffle between shelf subtasks. Slide moves the camera from its rest position down
 * to a bottom corner, alternating left and right; the first call goes right because mLeftDown
 * starts true and is toggled first. On arrival, Hop jumps the camera to the opposite top corner,
 * moves the task to its next subtask and allows touch again. The camera then slides back to rest,
 * which ends the cycle and disables the component.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Games/Shelf/Camera Shelf Slide")]
public class CameraShelfSlide : FirstScript
{
    public float mSlideSpeed = 0.01f;
    public float mEpsilon = 0.3f;
    bool mLeftDown = true;

    public GameObject mBottomLeft;
    public GameObject mBottomRight;
    public GameObject mTopLeft;
    public GameObject mTopRight;

    Vector3 mOrigin;
    Vector3 mFrom, mTo;

    bool mAfterHop = false;

    private float mTimer;
    private bool mSlide;

    ShelfTask mTask;

	void Start ()
	{
        // The component stays disabled until Slide, so Update does nothing at rest; mOrigin is
        // where every cycle returns.
        enabled = false;
        mOrigin = transform.position;
	}
	
	void Update ()
	{
        if (mSlide)
        {
            mTimer += Time.deltaTime;

            // The Slerp parameter grows with elapsed time. With mSlideSpeed 0.01 it would reach 1
            // after 100 s, but each leg ends as soon as the camera is within mEpsilon of mTo.
            transform.position = Vector3.Slerp(mFrom, mTo, mTimer * mSlideSpeed);

            if (Vector3.Distance(transform.position, mTo) <= mEpsilon)
            {
                if (mAfterHop)
                {
                    transform.position = mOrigin;
                    mSlide = false;
                    mAfterHop = false;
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

    public void Slide(ShelfTask pShelfTask)
    {
        mTask = pShelfTask;

        mLeftDown = !mLeftDown;
        if (mLeftDown)
        {
            mTo = mBottomLeft.transform.position;
        }
        else
        {
            mTo = mBottomRight.transform.position;
        }

        mFrom = mOrigin;
        mTimer = 0.0f;
        mSlide = true;
        enabled = true;
    }

    void Hop()
    {
        if (mLeftDown)
        {
            mFrom = mTopRight.transform.position;
        }
        else
        {
            mFrom = mTopLeft.transform.position;
        }

        transform.position = mFrom;
        mTo = mOrigin;
        mTimer = 0.0f;

        mTask.NextSubtask();
        // This re-allows touch after DiffShelfObject.Touched switched it off.
        TouchManager.AllowedToTouch = true;
    }
}
