/*
 * Moves this object by each frame's movement of OtherTrans, scaled per axis by MoveFactor;
 * OtherTrans must be set before Awake reads it.
 */
using UnityEngine;

public class MoveWith : FirstScript {

    public Transform OtherTrans;
    public Vector3 MoveFactor = Vector3.one;
    
    private Transform mTransform;  
    
    private Vector3 mNewPosition;
    private Vector3 mLastPosition;
    private Vector3 mPositionDelta;
        
    private void Awake() {
        mTransform = transform;    
        mNewPosition = mLastPosition = OtherTrans.position;            
    }
    
    private void Update() {
        mNewPosition = OtherTrans.position; 
        if (mNewPosition != mLastPosition) {
            mPositionDelta = mNewPosition - mLastPosition;
            // Example: MoveFactor (0.5, 1, 0) and a step of (2, 2, 2) moves this object by (1, 2,
            // 0).
            mPositionDelta.x *= MoveFactor.x;
            mPositionDelta.y *= MoveFactor.y;
            mPositionDelta.z *= MoveFactor.z;
            mTransform.position += mPositionDelta;
            mLastPosition = mNewPosition;
        }
    }

}
