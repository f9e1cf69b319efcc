/*
 * Spins RotationPlatform about its vertical axis as the finger drags sideways, and clamps each
 * frame's turn to MaxAngleRotation. After the finger lifts, the spin coasts down by Friction.
 * GiveItAPush starts the same coast from code.
 */
using UnityEngine;

public class Turnable : FirstScript, ITouchable {
  
  public float RotationSpeed = 1; // degrees
  public float Friction = 0.4f;
  public float MaxAngleRotation = 10; // degrees
  public Transform RotationPlatform;

  void Start () {
  
  }
  
  public float mLastTouchX;
  public float mDiff;
  public bool mOnTouchMoved;
  public float mRotationAngle;

  void LateUpdate() {
    if(mOnTouchMoved) {
      mDiff = mLastTouchX - TouchManager.TouchPosition.x;
      RotationPlatform.Rotate(0, GetRotationAngle(mDiff, RotationSpeed), 0);
      mLastTouchX = TouchManager.TouchPosition.x;
    }
    else if(Mathf.Abs(mDiff) > 0) {
      // Shrinks the speed toward zero by Friction each frame and keeps its sign; for example,
      // mDiff 2 with Friction 0.4 becomes 1.6, then 1.2, and so on.
      float lDampedDiff = Mathf.MoveTowards(Mathf.Abs(mDiff), 0, Friction);
      if(mDiff < 0) lDampedDiff *= -1;
      mDiff = lDampedDiff;
      RotationPlatform.Rotate(0, GetRotationAngle(mDiff, RotationSpeed), 0);
    }
    // Because the flag is cleared every frame, a drag turns the platform only on frames where
    // OnTouchMoved fired.
    NoMoreTouchOnMe();
  }
  
  public void GiveItAPush(float pDegreesToRotate) {
    mRotationAngle = pDegreesToRotate;
    if(Mathf.Abs(mRotationAngle) > MaxAngleRotation) {
      if(mRotationAngle < 0) {
        mRotationAngle = -MaxAngleRotation;
      }
      else {
        mRotationAngle = MaxAngleRotation;
      }
    }
    mDiff = mRotationAngle / RotationSpeed;
  }
  
  private float GetRotationAngle(float pDiff, float pRotationSeed) {
    mRotationAngle = pDiff * pRotationSeed;
    if(Mathf.Abs(mRotationAngle) > MaxAngleRotation) {
      if(mRotationAngle < 0) {
        mRotationAngle = -MaxAngleRotation;
      }
      else {
        mRotationAngle = MaxAngleRotation;
      }
      // Storing the clamped value back keeps the coast from starting above the limit.
      mDiff = mRotationAngle / pRotationSeed;
    }
    return mRotationAngle;
  }
  
  // implementation of ITouchable
  public void OnTouchBegan() {
    mLastTouchX = TouchManager.TouchPosition.x;
  }
  
  public void OnTouchMoved() {
    mOnTouchMoved = true;
  }
  
  public void OnTouchEnded() {
    NoMoreTouchOnMe();
  }
  
  public void NoMoreTouchOnMe() {
    mOnTouchMoved = false;
  }

}
