/*
 * Copies each frame's rotation change of OtherTrans onto this object, scaled per Euler axis by
 * RotationFactor. The axes can be remapped for models whose up axis is X or Z. The delta is the
 * new rotation times the inverse of the last one, and Transform.Rotate applies it in local space.
 */
using UnityEngine;

public class RotateWith : FirstScript {
    public Transform OtherTrans;
    public Vector3 RotationFactor = Vector3.one;
    public bool ShouldRotateWith = true;
    public enum AxesUp : int { YUp, XUp, ZUp };
    public AxesUp WhichAxesIsUp = AxesUp.YUp;
    private Vector3 mAnglesDelta;
    private Transform mTransform;
    
    private Quaternion mNewRotation;
    private Quaternion mLastRotation;
    private Quaternion mQuaternionDelta;
    
    private void Awake() {
        mTransform = transform;    
        mNewRotation = mLastRotation = OtherTrans.rotation;            
    }
    
    private void Update() {
        mNewRotation = OtherTrans.rotation; 
        mQuaternionDelta = mNewRotation * Quaternion.Inverse(mLastRotation);
        // mLastRotation advances only when a change is seen, so each delta is measured from the
        // last rotation acted on.
        if (mNewRotation != mLastRotation) {
            // eulerAngles are in 0 to 360, so each is taken as a signed angle: a small backward turn
            // scales as a small negative one, not as one close to 360.
            mAnglesDelta = mQuaternionDelta.eulerAngles;
            mAnglesDelta.x = Mathf.DeltaAngle(0f, mAnglesDelta.x);
            mAnglesDelta.y = Mathf.DeltaAngle(0f, mAnglesDelta.y);
            mAnglesDelta.z = Mathf.DeltaAngle(0f, mAnglesDelta.z);
            mAnglesDelta.x *= RotationFactor.x;
            mAnglesDelta.y *= RotationFactor.y;
            mAnglesDelta.z *= RotationFactor.z;
            if (ShouldRotateWith) {
                switch (WhichAxesIsUp) {
                    case AxesUp.XUp:
                        // XUp feeds (z, x, y), so a delta of (10, 20, 30) becomes Rotate(30, 10,
                        // 20).
                        mTransform.Rotate(new Vector3(mAnglesDelta.z, 
                                                      mAnglesDelta.x, 
                                                      mAnglesDelta.y));
                        break;
                    case AxesUp.ZUp:
                        mTransform.Rotate(new Vector3(mAnglesDelta.y, 
                                                      mAnglesDelta.z, 
                                                      mAnglesDelta.x));
                        break;              
                    default:
                        mTransform.Rotate(mAnglesDelta);
                        break;
                }
            }
            // This runs even when ShouldRotateWith is false, so turns made while it is off are not
            // replayed when it is switched back on.
            mLastRotation = mNewRotation;
        }
    }
}
