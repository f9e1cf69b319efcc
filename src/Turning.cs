/*
 * Turns this object smoothly to face a point, changing only its rotation about Y. TurnToward
 * records the start and goal rotations and starts a coroutine that slerps between them as its
 * timer climbs to 1.
 */
using UnityEngine;
using System.Collections;

public class Turning : FirstScript {
    
    public float TurnSpeedFactor = 0.5f;
    
    private Transform mTrans;
    public Transform Trans {
        get {
            return mTrans;
        }
    }
    
    private void Awake() {
        mTrans = transform;
    }
    
    private Quaternion mRotatedFrom;
    private Quaternion mRotatedTowards;
    private float mRotationTimer;
    
    public void TurnToward(Transform pTargetTrans) {
        TurnToward(pTargetTrans.position);
    }
    
    /// <summary>
    /// Starting a new turn while one runs stops the running one, so only one coroutine advances
    /// the timer.
    /// </summary>
    public void TurnToward(Vector3 pPosition) {
        // StopAllCoroutines halts every coroutine on this component, not only Turn.
        StopAllCoroutines();
        mRotationTimer = 0;
        mRotatedFrom = Trans.rotation;
        Vector3 towardPlayer = pPosition - Trans.position;
        mRotatedTowards = Quaternion.LookRotation(towardPlayer);
        StartCoroutine(Turn());
    }
        
    private IEnumerator Turn() {
        while (mRotationTimer < 1f) {
            // The default TurnSpeedFactor of 0.5 takes two seconds; Slerp clamps past 1, so the
            // last frame lands on the goal heading.
            mRotationTimer += Time.deltaTime * TurnSpeedFactor;
            // Only the Y Euler angle is kept, so any pitch toward the target is dropped and X and
            // Z stay zero.
            Trans.rotation = Quaternion.Euler(0, Quaternion.Slerp(mRotatedFrom, 
                                                                  mRotatedTowards, 
                                                                  mRotationTimer).eulerAngles.y,  
                                              0);
            yield return null;
        }
    }        
}
