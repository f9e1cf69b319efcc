/*
 * Lets a dog be dragged by touch, moving it deeper toward the target's depth as the touch nears
 * the target on screen. Releasing it over the target's screen rectangle fires OnDogCaught. Init
 * stores the caller's callback before Start adds OnCaught, so the caller's handler runs first and
 * the dog is deactivated last. OnTouchBegan saves the origin, halts the parent animator and
 * AgentMover, and measures the target on screen. FollowTouch then moves the dog every frame. On
 * release, NoMoreTouchOnMe sends the dog back to its origin before it checks for a catch.
 */
using UnityEngine;
using System;

public class CatchableDog : DragAndDrop
{
    public float ScreenRadiusToTargetPointInWidthPercents = 0.15f;
    /// <summary>
    /// As an origin serve this object.
    /// </summary>
    public Transform DistanceOnTouch;
    /// <summary>
    /// Target point
    /// </summary>
    public Transform Target;

    float mWholeWorldDistance;
    Vector3 mTargetScreenPoint;
    float mScreenDistanceToStartChangingZ;
    float mProportion;
    float mPartialScreenDistance;
    AgentMover mAgentMover;
    Vector3 mTargetSpot;
    Vector2 mStartTouch;
    Rect mTargetScreenRect;
    bool mInDoor;
    /// <summary>
    /// Called when the dog is caught
    /// </summary>
    public Action OnDogCaught;
    /// <summary>
    /// In order to disable parent's animation when dog is caught
    /// </summary>
    Animator mParentAnimator;

    public override void Start()
    {
        base.Start();
        mAgentMover = Trans.parent.GetComponent<AgentMover>();
        CapsuleCollider c = GetComponent<CapsuleCollider>();
        if (c != null)
        {
            // The collider center is negated and added to the projected touch point, so the
            // collider's center, not the pivot, sits under the touch.
            relativeToPivot = -c.center;
        }
        // Target must already be set here, either by Init or in the inspector.
        mTargetSpot = Target.position;
        OnDogCaught += OnCaught;
    }

    public void Init(Transform pDistanceOnTouch, Transform pTarget, float pRadiusInScreenPercents, Action pOnDogCaught = null)
    {
        base.Init();
        DistanceOnTouch = pDistanceOnTouch;
        // Depth is measured from DistanceOnTouch rather than from the dog, so every dog is grabbed
        // at the same depth.
        deptFromCamera = Mathf.Abs(DistanceOnTouch.position.z - Camera.main.transform.position.z);
        Target = pTarget;
        ScreenRadiusToTargetPointInWidthPercents = pRadiusInScreenPercents;
        if (transform.parent != null)
        {
            mParentAnimator = transform.parent.GetComponent<Animator>();
        }
        if (pOnDogCaught != null)
        {
            OnDogCaught += pOnDogCaught;
        }
    }

    private void InitGettingCloserToTargetVariables()
    {
        // Radius in pixels inside which the depth starts to change; for example, 0.15 on a
        // 1920-pixel-wide screen gives 288.
        mScreenDistanceToStartChangingZ = Screen.width * ScreenRadiusToTargetPointInWidthPercents;
        mTargetScreenPoint = Camera.main.WorldToScreenPoint(mTargetSpot);
        mWholeWorldDistance = mTargetSpot.z - DistanceOnTouch.position.z;
        Bounds b = Target.GetComponent<BoxCollider>().bounds;
        Vector2 min = (Vector2)Camera.main.WorldToScreenPoint(b.min);
        Vector2 max = (Vector2)Camera.main.WorldToScreenPoint(b.max);
        // The box collider's min and max corners are projected to the screen and used as the
        // rectangle that counts as the drop zone.
        mTargetScreenRect = new Rect(0, 0, max.x - min.x, max.y - min.y);
        mTargetScreenRect.position = min;
    }
    /// <summary>
    /// Objects does not follow by its pivot, it gets closer to target point in 3D in proportion
    /// distance to touch. Prevents user from seeing dog too close.
    /// </summary>
    public override void FollowTouch()
    {
        mPartialScreenDistance = Vector2.Distance(new Vector2(mTargetScreenPoint.x, mTargetScreenPoint.y), TouchManager.TouchPosition);
        // Clamping to 1 keeps the dog at DistanceOnTouch depth anywhere outside the radius; at 0
        // it reaches the target's depth.
        mProportion = mPartialScreenDistance / mScreenDistanceToStartChangingZ;
        if (mProportion > 1)
        {
            mProportion = 1f;
        }
        // Example: target z 20 and DistanceOnTouch z 5 give a whole distance of 15. A touch 144 of
        // 288 pixels away gives a proportion of 0.5 and z 12.5. With the camera at z -10 and
        // closeOnTouch 1, the point is placed 21.5 from the camera.
        Trans.position = Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.TouchPosition.x, TouchManager.TouchPosition.y,
            (mTargetSpot.z - mWholeWorldDistance * mProportion) - Camera.main.transform.position.z - closeOnTouch)) + relativeToPivot;
        // Recomputed every frame, so only the last touch position before release decides the
        // catch.
        mInDoor = mTargetScreenRect.Contains(TouchManager.TouchPosition);
    }

    public override void OnTouchBegan()
    {
        if (!SomeChosen)
        {
            // The origin is saved only on a fresh grab, so repeated OnTouchMoved calls during a
            // drag keep the first origin.
            if (!mFollow)
            {
                mOrigin = Trans.position;
            }
            if (mParentAnimator != null)
            {
                mParentAnimator.enabled = false;
            }
            SomeChosen = mFollow = true;
            if (mAgentMover != null)
            {
                mAgentMover.enabled = false;
            }
            mStartTouch = TouchManager.TouchPosition;
            // Recomputed on every grab so the screen radius and rectangle match the current camera
            // view.
            InitGettingCloserToTargetVariables();
        }
    }

    public override void NoMoreTouchOnMe()
    {
        base.NoMoreTouchOnMe();
        // The dog returns to its origin even on a catch; a catch then deactivates it through
        // OnCaught.
        BackToOrigin();
        if (mAgentMover != null)
        {
            mAgentMover.enabled = true;
        }
        if (mInDoor)
        {
            if (OnDogCaught != null)
            {
                OnDogCaught();
            }
        }
    }

    public override void BackToOrigin()
    {
        if (mParentAnimator != null)
        {
            mParentAnimator.enabled = true;
        }
        base.BackToOrigin();
    }

    /// <summary>
    /// On dog is caught we invoke this and deactivate object
    /// </summary>
    public void OnCaught()
    {
        // Removes itself so OnCaught is attached only once.
        OnDogCaught -= OnCaught;
        gameObject.SetActive(false);
    }
}
