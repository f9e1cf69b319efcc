/*
 * Turns the three ITouchable callbacks into delegate calls, passing itself so that one handler can
 * serve several detectors.
 */
using UnityEngine;

public class TouchDetector : FirstScript, ITouchable
{
	#region Actions
	public delegate void TouchDetectorAction(TouchDetector pDetector);
	public TouchDetectorAction OnTouchBeganAction;
	public TouchDetectorAction OnTouchMovedAction;
	public TouchDetectorAction OnTouchEndedAction;
	#endregion
	
	#region Implements ITouchable
	public void OnTouchBegan ()
	{
		// Unassigned actions are skipped, so a detector may handle only some of the phases.
		if (OnTouchBeganAction != null) {
			OnTouchBeganAction (this);
		}
	}
	
	public void OnTouchMoved ()
	{
		if (OnTouchMovedAction != null) {
			OnTouchMovedAction (this);
		}
	}
	
	public void OnTouchEnded ()
	{
		if (OnTouchEndedAction != null) {
			OnTouchEndedAction (this);
		}
	}
	#endregion
}
