/*
 * Swings a door about LeftHinge after Open is called. Update turns it by AngleDelta every frame,
 * adding each step to a running total, and stops once that total starts moving away from
 * AngleWhenOpened.
 */
using UnityEngine;

public class AtelierDoors : FirstScript
{
    public Vector3 AngleDelta;
    public Vector3 AngleWhenOpened;
    public Transform LeftHinge;
    private bool mOpened = false;
    private bool mMoving = false;
    private Vector3 mRotationMade;
    float mLastAngleDiff;
    private Transform mTransform;
    
    private void Awake()
    {
        mTransform = transform;    
    }

    void Start()
    {
    }

    void Update()
    {
        if (mMoving && !mOpened)
        {
            LeftHinge.Rotate(AngleDelta);
            mRotationMade += AngleDelta;
            float angleDiff = Vector3.Distance(mRotationMade, AngleWhenOpened);
            // A growing distance means the last step passed the target, so the door stops one step
            // beyond it. For example, steps of (0,2,0) toward (0,90,0) reach distance 0 at 90, and
            // the door stops at 92.
            if (angleDiff > mLastAngleDiff)
            {
                mMoving = false;
                mOpened = true;
            }
            mLastAngleDiff = angleDiff;
        }
    }

    /// <summary>
    /// This method is called to open doors
    /// </summary>
    public void Open()
    {
        if (!mOpened)
        {
            mMoving = true;
            mRotationMade = Vector3.zero;
            // The starting distance is stored so the first step in Update has something to compare
            // against.
            mLastAngleDiff = Vector3.Distance(mRotationMade, AngleWhenOpened);
        }
    }
}
