/*
 * Clones its own GameObject under the same parent and turns the copy about its local up axis by
 * one randomly picked listed angle; returns null when no angles are listed.
 */
using UnityEngine;
public class GameModelTop : TaskSpecificComponent {
	public int[] DifferentUnderRotationDegrees;

	public GameObject GetDifferentRotationCopy() {
		GameObject copy = null;
		if (DifferentUnderRotationDegrees != null && DifferentUnderRotationDegrees.Length > 0) {
			copy = Instantiate(gameObject) as GameObject;
			copy.name = name;
			copy.transform.parent = transform.parent;

			int styleDegree = DifferentUnderRotationDegrees[Rand.Int(0, DifferentUnderRotationDegrees.Length)];
			copy.transform.Rotate(Vector3.up, styleDegree);

		}

		return copy;
	}
}
