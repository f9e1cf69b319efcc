/*
 * Base component whose left and right shift hooks do nothing unless a subclass overrides them.
 */
using UnityEngine;

public class SideSelection : MonoBehaviour {

	public virtual void ShiftLeft() {}

	public virtual void ShiftRight () {}
}
