/*
 * Aims the crane at a model, loads that model into its CraneCage and drives the lowering animation
 * through Animator triggers. SetCraneToHoldModel sets the facing before the cage takes the load.
 * PutCageToGround starts the lowering, and CageLanded then raises OnCageLanded. Reset returns both
 * parts to idle.
 */
using UnityEngine;
using System;

public class Crane : Singleton<Crane>
{

	private Transform mTrans;
    public Transform Trans
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }
    public CraneCage Cage;
    public Animator Animator;
    public Transform BottomLeftCorner, TopRightCorner;
    public Transform CageHolder;
    public Vector3 PointingToLeftRotation;

    [HideInInspector]
    private bool mIsUserManipulationAllowed = true;
    
    public Action OnCageLanded;

    private bool mIsIdle = true;

    public bool ContinuousTouch { get { return Cage.ContinuousTouch; } }
    public float LastTouchTime { get { return Cage.LastTouchStartTime; } }
    /// <summary>
    /// The setter writes the cage's flag too, so clearing it also stops the cage from starting a
    /// drag rotation.
    /// </summary>
    public bool IsUserManipulationAllowed { get { return mIsUserManipulationAllowed; } set { Cage.IsUserManipulationAllowed = mIsUserManipulationAllowed = value; } }

    public void SetCraneToHoldModel(GameObject pModel, Quaternion pInitRotation)
    {
        Vector3 pModelPosition = pModel.transform.position;
        SetSelfRotation(pModelPosition);
        Vector3 pos = Trans.position;
        pos.x = pModelPosition.x;
        Trans.position = pos;
        Cage.PutLoadToCage(pModel.transform, pInitRotation);
    }

    public void Reset()
    {
        IsUserManipulationAllowed = true;
        Cage.Reset();
        // The Idle trigger is set only after PutCageToGround has run. OnCageLanded is cleared
        // because subscribers add their handlers with +=.
        if(!mIsIdle)
        {
            mIsIdle = true;
            Animator.SetTrigger("Idle");
        }

        OnCageLanded = null;
    }

    public void RotateCage(Vector3 pEulerAngles, Action pOnRotationDone)
    {
        Cage.OnCageCodeRotated = pOnRotationDone;
        Cage.StartCoroutine(Cage.CodeRotate(pEulerAngles));
    }

    public void PutCageToGround()
    {
        mIsIdle = false;
        Animator.SetTrigger("PutCageToGround");
    }

    public void CageLanded()
    {
        if(OnCageLanded != null) OnCageLanded();
    }

    private void SetSelfRotation(Vector3 pModelPosition)
    {
        // Compares the model's x distance to each corner. A model nearer the bottom-left gets
        // PointingToLeftRotation, and any other gets its negation. The holder's Y angle is 90
        // minus the crane's Y, so with PointingToLeftRotation (0,30,0) the Y angles are 30 and 60,
        // or -30 and -60 on the right, and they always sum to ±90.
        if(Mathf.Abs(pModelPosition.x - BottomLeftCorner.transform.position.x) < Mathf.Abs(pModelPosition.x - TopRightCorner.transform.position.x))
        {
            Trans.rotation = Quaternion.Euler(PointingToLeftRotation);
            
            Vector3 cageInitRot = new Vector3(0, 90, 0) - PointingToLeftRotation;
            CageHolder.localRotation = Quaternion.Euler(cageInitRot);
        }
        else
        {
            Trans.rotation = Quaternion.Euler(-PointingToLeftRotation);
            CageHolder.localRotation = Quaternion.Euler(new Vector3(0, -90, 0) + PointingToLeftRotation);
        }
    }
}
