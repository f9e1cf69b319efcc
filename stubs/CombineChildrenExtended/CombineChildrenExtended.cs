// Stand-in for CombineChildrenExtended, a community script that merges the meshes of an object's
// children into one mesh to save draw calls. Mesh combining is the renderer's work, and nothing is
// rendered here, so Combine leaves the children as they are.
using UnityEngine;

public class CombineChildrenExtended : MonoBehaviour
{
	public bool combineOnStart = true;

	public void Combine()
	{
	}
}
