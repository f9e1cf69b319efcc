/*
 * Keeps this object on OtherTrans by copying its world position every fixed physics step, using
 * the transform cached in Awake.
 */
using SmartLocalization;
using UnityEngine;

public class FollowPosition : FirstScript
{
    public Transform OtherTrans;
	
    Transform mTransform;
    	
    
    //---------------------------------------------
		
	// Use this for initialization
	void Awake ()
	{
        mTransform = this.transform;
	}
	
	void FixedUpdate()
	{
        mTransform.position = OtherTrans.position;
    }
}
