/*
 * Moves one Transform in a straight line from where it stands at Play to a target, then raises
 * FinishedEvent with it. Init sets the target and clears subscribers; Play starts or restarts the
 * move, and Stop pauses it.
 */
using UnityEngine;

public class SimpleMover : FirstScript {

    public float speed = 1.0f;
    
    public delegate void MoverAction(Transform pMovedObject = null);
    public event MoverAction FinishedEvent;
    
    private Transform mPuppet;
    
	private Vector3 mOriginalPos;
	private Vector3 mTargetPos;
	
	private bool mMovingAllowed = false;
    public bool MovingFinished {
        get {
            return mMovingFinished;
        }
    }
    
    public bool MovingAllowed {
        get {
            // With no Transform set, the mover reports itself not allowed and Update does nothing.
            if (mPuppet == null) {
                return false;
            }
            return mMovingAllowed;
        } set {
            mMovingAllowed = value;
        }
    }
	
	private bool mMovingFinished = false;
	
	private float mProgress = 0;
	
	public void Init(Transform pMovedObject, Vector3 pTargetPos, float pSpeed = 1.0f) {
		speed = pSpeed;
		mProgress = 0;
		mMovingAllowed = false;
		mMovingFinished = false;
		
		mPuppet = pMovedObject;
		mTargetPos = pTargetPos;
		
		FinishedEvent = null;
	}
    
    public void Init(Transform pMovedObject, Vector3 pTargetPos,
                     MoverAction pFinishedEvent, float pSpeed = 1.0f) {
        Init(pMovedObject, pTargetPos, pSpeed);
		FinishedEvent += pFinishedEvent;
    }
	
	public void Play() {
	    if (mPuppet != null) {
            // Progress restarts from the current position, so Play after Stop begins a new move
            // rather than resuming.
            mProgress = 0;
	        mMovingAllowed = true;
		    mMovingFinished = false;
		    mOriginalPos = mPuppet.position;
		}
	}
	
	public void Stop() {
		mMovingAllowed = false;
	}
	
	private void Update() {
		if (MovingAllowed && !MovingFinished) {
			// Progress grows by speed per second, so speed 2 takes 0.5 s; Lerp clamps past 1, so
			// the last frame lands on the target.
			mProgress += Time.deltaTime * speed;
			mPuppet.position = Vector3.Lerp(mOriginalPos, mTargetPos, mProgress);
			if (mProgress > 1) {
				mMovingFinished = true;
				if (FinishedEvent != null) {
					FinishedEvent(mPuppet);
				}
			}
		}
	}
}
