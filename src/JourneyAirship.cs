/*
 * A draggable airship that follows the touch along x only and reports when it is released over its
 * destination. The trigger callbacks keep mDestinationWasReached current, and NoMoreTouchOnMe
 * raises OnDestinationReached only on a release inside the destination.
 */
using System;
using UnityEngine;

public class JourneyAirship : DragAndDrop
{
	[SerializeField]
	private GameObject mDestination;
	
	private bool mDestinationWasReached = false;
	
	public Action OnDestinationReached;
	
	public bool DestinationWasReached {
		get { return mDestinationWasReached; }
	}
	
	public override void NoMoreTouchOnMe()
	{
		DragAndDrop.SomeChosen = mFollow = false;
	
		if (mDestinationWasReached)
		{
			// A release inside the destination leaves SomeChosen true, whereas a release elsewhere
			// clears it.
			DragAndDrop.SomeChosen = true;
			
			if (OnDestinationReached != null)
			{
				OnDestinationReached();
			}
		}
	}
	
	public override void FollowTouch()
	{
		Vector3 beginPos = Trans.position;
		// Let's bring it back to where the camera is pointing at
		beginPos.x = (Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.TouchPosition.x, 
			TouchManager.TouchPosition.y, deptFromCamera - closeOnTouch)) + relativeToPivot).x;
		Trans.position = beginPos;
	}
	
	public void OnTriggerEnter(Collider pOther)
	{
		if (pOther.gameObject == mDestination)
		{
			mDestinationWasReached = true;
		}
	}
	
	public void OnTriggerExit(Collider pOther)
	{
		if (pOther.gameObject == mDestination)
		{
			mDestinationWasReached = false;
		}
	}
}
