/*
 * Turns the cage about Y with horizontal drags that begin on it, snaps it to the nearest quarter
 * turn on release, and holds the load model. OnTouchBegan arms the drag state that Update reads
 * each frame. On touch end, LockRotTo90X starts CodeRotate, which also serves scripted turns and
 * fires OnCageCodeRotated once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CraneCage : FirstScript, ITouchable
{

    public Transform CageTrans;
    public float RotationSpeed = 0.5f;
    public float CodeRotionSpeed = 1f;

    public Transform LoadSpot;

    public GameObject SmallLoadGraphics;
    public GameObject BigLoadGraphics;

    public float ScaleBoundaryBetweenSmallAndBig = 1.35f;

    public Action OnCageCodeRotated;

    private bool mTouchStartedOnMe = false;
    private float mLastTouchStartTime = 0;
    public bool ContinuousTouch { get { return mTouchStartedOnMe; } }
    public float LastTouchStartTime { get { return mLastTouchStartTime; } }

    private Vector2 mLastTouchPosition = new Vector2();

    private Transform mLoad;

    [HideInInspector]
    public bool IsUserManipulationAllowed = true;

    void Update()
    {
        if (mTouchStartedOnMe)
        {
            if (TouchManager.TouchEnded)
            {
                mTouchStartedOnMe = false;
                LockRotTo90X();
            }
            else if (TouchManager.IsTouched)
            {
                // The delta is last x minus current x, so a move from x 100 to 110 with
                // RotationSpeed 0.5 rotates the cage by -5 degrees.
                float deltaX = mLastTouchPosition.x - TouchManager.TouchPosition.x;
                CageTrans.Rotate(0, deltaX * RotationSpeed, 0);
                mLastTouchPosition = TouchManager.TouchPosition;
            }
        }
    }

    public void Reset()
    {
        CageTrans.localRotation = Quaternion.identity;
        DestroyLoad();
    }

    public IEnumerator CodeRotate(Vector3 pTargetEulerAngle)
    {
        float slerpTime = 0;
        Quaternion origRotation = CageTrans.localRotation;
        Quaternion targetRotation = Quaternion.Euler(pTargetEulerAngle);

        while(slerpTime < 1)
        {
            CageTrans.localRotation = Quaternion.Slerp(origRotation, targetRotation, slerpTime);
            // Progress grows by frame time times CodeRotionSpeed, so at 1 the turn takes about a
            // second. The loop exits before progress reaches 1, which is why the rotation is set
            // to the target afterwards.
            slerpTime += Time.deltaTime * CodeRotionSpeed;
            yield return null;
        }
        CageTrans.localRotation = targetRotation;

        if(OnCageCodeRotated != null) OnCageCodeRotated();
        // The callback is cleared after use so that a later lock rotation does not fire it again.
        OnCageCodeRotated = null;
    }

    /// <summary>
    /// Force Y rotation to be at multiplies of 90
    /// </summary>
    private void LockRotTo90X()
    {
        Vector3 eulerRot = CageTrans.localRotation.eulerAngles;
        // Rounds Y to the nearest multiple of 90. For example, 130 gives 130/90 = 1.44, which
        // rounds to 1, giving 90.
        eulerRot.y /= 90.0f;
        eulerRot.y = Mathf.Round(eulerRot.y);
        eulerRot.y *= 90;
        StartCoroutine(CodeRotate(eulerRot));
    }

    public void PutLoadToCage(Transform pLoad, Quaternion pInitRotation)
    {
        mLoad = pLoad;
        mLoad.position = LoadSpot.position;
        mLoad.parent = LoadSpot;
        CageTrans.localRotation = pInitRotation;

        // Scale is read after parenting. Assigning parent keeps the world transform, so
        // localScale.x is relative to LoadSpot. With the default boundary, 1.2 shows the small
        // graphics and 1.5 the big ones.
        if (mLoad.localScale.x < ScaleBoundaryBetweenSmallAndBig)
        {
            SmallLoadGraphics.SetActive(true);
            BigLoadGraphics.SetActive(false);
        }
        else
        {
            SmallLoadGraphics.SetActive(false);
            BigLoadGraphics.SetActive(true);
        }
    }


    public void DestroyLoad()
    {
        if (mLoad != null)
        {
            Destroy(mLoad.gameObject);
        }
        mLoad = null;
    }
    public void OnTouchBegan()
    {
        if (IsUserManipulationAllowed)
        {
            mLastTouchStartTime = Time.time;
            mTouchStartedOnMe = true;
            mLastTouchPosition = TouchManager.TouchPosition;

            //! Stop lock animation
            StopAllCoroutines();
        }
    }
    public void OnTouchMoved() { }
    public void OnTouchEnded() { }
}
