/*
 * A subtask that lays out its scene from a prefab. CreateLayout loads the prefab at layoutResPath,
 * records that path in the info string and parents the instance under the proxy. AdjustToRefObject
 * places an instance at a proxy's position and scales and rotates it relative to a reference
 * object. CombineChildren merges the layout's meshes and then calls CutGutsOut on each instance
 * that has a GameObj.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Class provides subtask with default content setting.
/// </summary>
public class ReplacingSubtask : Subtask
{
	/// <summary>
	/// A public field, so XmlSerializer reads it from the settings. It is the Resources path of the
	/// layout prefab.
	/// </summary>
	public String layoutResPath;
	
	protected Layout mLayout;
	
	public ReplacingSubtask()
	{
	}
	
	#region Properties
		
	[XmlIgnore]
	public Layout Layout {
		get {
			return mLayout;
		}
		set {
			mLayout = value;
		}
	}
	
	#endregion
	
	#region Methods
	
	protected virtual void CreateLayout()
	{
		AddInfo("layoutPath", layoutResPath);
		GameObject prefab = Resources.Load(layoutResPath) as GameObject;
		GameObject layout = UnityEngine.Object.Instantiate(prefab) as GameObject;
		Layout = layout.GetComponent<Layout>();
		// Parenting under the proxy means that destroying the proxy's game object also removes the
		// layout.
		Layout.transform.parent = Proxy.transform;
	}

	protected virtual void ReplaceProxies()
	{
	}
	
	public static void AdjustToRefObject(Transform pInstance, Transform pProxy, GameObject pReferenceObject = null, float pScale = 1)
	{
		// A missing reference object falls back to the App's referenceObject.
		if(pReferenceObject == null)
			pReferenceObject = PersistentSingleton<App>.INSTANCE.referenceObject;
		
		pInstance.position = pProxy.position;
		float x = pScale;
		float y = pScale;
		float z = pScale;
		
		// A scale of exactly 1 means "derive the scale per axis". Example: proxy x scale 2 and
		// reference x scale 0.5 give x = 4, so an instance x scale of 1 becomes 4. Any other
		// pScale is applied uniformly.
		if (pScale == 1) {
			x = pProxy.localScale.x / pReferenceObject.transform.localScale.x;
			y = pProxy.localScale.y / pReferenceObject.transform.localScale.y;
			z = pProxy.localScale.z / pReferenceObject.transform.localScale.z;
		}
		
		pInstance.localScale = new Vector3(pInstance.localScale.x * x, pInstance.localScale.y * y, pInstance.localScale.z * z);

		float finalRotationX = 0;
		float finalRotationY = 0;
		float finalRotationZ = 0;
		
		// Each Euler axis is the instance angle plus the proxy angle minus the reference angle.
		// Example: 0 + 90 - 30 = 60.
		finalRotationX = pInstance.transform.localEulerAngles.x + pProxy.transform.localEulerAngles.x - pReferenceObject.transform.localEulerAngles.x;
		finalRotationY = pInstance.transform.localEulerAngles.y + pProxy.transform.localEulerAngles.y - pReferenceObject.transform.localEulerAngles.y;
		finalRotationZ = pInstance.transform.localEulerAngles.z + pProxy.transform.localEulerAngles.z - pReferenceObject.transform.localEulerAngles.z;
		pInstance.transform.localRotation = Quaternion.Euler(finalRotationX, finalRotationY, finalRotationZ);	
	}
	
	/// <summary>
	/// Extended version of CombineChildren() script of Unity.
	/// It also demolishes the instantiated layout pieces and so it cuts the second set of layout which is on screen off of the objects.
	/// </summary>
	/// <param name="pLayout">Layout object with layout pieces as children.</param>
	protected virtual void CombineChildren(Layout pLayout)
	{
		Console.Log ("CombineChildren", true);
		CombineChildrenExtended combine = pLayout.gameObject.AddComponent<CombineChildrenExtended>();
		// combineOnStart is turned off and Combine is called directly, so the meshes merge now
		// rather than on the component's start.
		combine.combineOnStart = false;
		combine.Combine ();
		
		GameObj gameObj;
		foreach (GameObject aGameObject in pLayout.instances) {
			// Null entries and objects without a GameObj are skipped.
			if (aGameObject != null) {
				gameObj = aGameObject.GetComponent<GameObj>();
				if(gameObj != null) {
					gameObj.CutGutsOut();
				}
			}
		}
	}
	
	public virtual void EndOnMovingDone(MultiMover pMultiMover)
	{
		End ();
	}
	#endregion	
}
