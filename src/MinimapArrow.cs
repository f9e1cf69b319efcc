/*
 * Each frame while a target is set, projects the target onto a catcher surface as seen from the
 * minimap camera. It then places the arrow where a ray from that point toward the arrow bounds
 * hits them, facing the projected point. Showing or hiding the arrow also moves a linked real
 * arrow between layers 10 and 0.
 */
using UnityEngine;  

public class MinimapArrow: FirstScript
{
	public Transform ArrowBounds;
	public GameObject RayCatcher;
	public Camera MinimapCamera;
	public Transform TargetTrans;
	public GameObject Arrow3D;
	 
	Transform mTrans;
	GameObject mRealArrowObject;
	bool mIsShowing = true;
	
	void Awake() 
	{
		mTrans = transform;
	}
	
	public void PointAt(Transform pTargetTrans)
	{
		TargetTrans = pTargetTrans;
	}
	
	public void StopPointing()
	{
		TargetTrans = null;
	}
	
	void Update() 
	{
		if(TargetTrans != null)
			AdjustPointing();
	}
	
	void AdjustPointing()
	{
		RaycastHit aHit;
		Ray aRay = new Ray(MinimapCamera.transform.position, TargetTrans.position - MinimapCamera.transform.position);
		
		Physics.Raycast(aRay, out aHit, Mathf.Infinity, NavigationMinimap.MMAP_LAYER_MASK);
		// If the catcher is hit but the second ray misses the bounds, the arrow keeps its last
		// position and visibility.
		if(aHit.transform != null && aHit.transform.gameObject == RayCatcher)
		{
			Vector3 aTargetsecondProjectedPos = aHit.point;
			aRay = new Ray(aTargetsecondProjectedPos, ArrowBounds.position - aTargetsecondProjectedPos);
			Physics.Raycast(aRay, out aHit, Mathf.Infinity, NavigationMinimap.MMAP_LAYER_MASK);
			if(aHit.transform != null && aHit.transform == ArrowBounds)
			{
				ShouldShow(true);
				mTrans.position = aHit.point;
				mTrans.LookAt(aTargetsecondProjectedPos);
				
			}
		}
		else
		{
			ShouldShow(false);
		}	
	}
	
	void ShouldShow(bool pShouldShow)
	{
		// Acts only on a change, so the first call with true does nothing while mIsShowing starts
		// true.
		if(mIsShowing != pShouldShow)
		{
			Arrow3D.SetActive(pShouldShow);
			MakeRealArrowInvisibleFotMinimapCam(pShouldShow);
			mIsShowing = pShouldShow;
		}
	}
	
	void MakeRealArrowInvisibleFotMinimapCam(bool pMakeInvisible)
	{
		if(mRealArrowObject != null)
		{
			int aLayer = 0;
			if(pMakeInvisible)
				aLayer = 10;
			Transform[] aRealArrows = mRealArrowObject.transform.GetComponentsInChildren<Transform>();
			for(int i = 0; i < aRealArrows.Length; i++)
				aRealArrows[i].gameObject.layer = aLayer;
		}
	}
	
	public void SetLinkToRealArrow(GameObject pArrow)
	{
		mRealArrowObject = pArrow;
		// Applies the current visibility state to the newly linked arrow at once.
		MakeRealArrowInvisibleFotMinimapCam(mIsShowing);
	}
}
