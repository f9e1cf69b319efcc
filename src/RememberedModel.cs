/*
 * Moves a draggable copy of a memory option onto a platform, or returns it to the pool. When a
 * drag ends, a ray from the collider centre along world +z finds what lies behind. A hit on an
 * object named "platform" parents the model to the flip desk, turns off that platform's collider
 * and registers the model. Any other result unregisters it and pools it.
 */
using UnityEngine;

public class RememberedModel : DragAndDrop
{
    private GameObj mFirst;
    private FlipDesk mFlipDesk;
    private Transform mPlatform;

    public RememberedModel()
    {
    }

    public void Init(GameObj first, FlipDesk flipDesk)
    {
        base.Init();
        mFlipDesk = flipDesk;
        mFirst = first;
    }

    public override void OnTouchBegan()
    {
        if (!SomeChosen)
        {
            Vector3 position = Trans.position;
            position.z = Singleton<PanoramaGame>.INSTANCE.bottomRowSpot.position.z;
            Trans.position = position;
        }

        base.OnTouchBegan();

        // Picking up a placed model frees its platform again so another model can be dropped
        // there.
        if (mFollow && mPlatform != null)
        {
            mPlatform.collider.enabled = true;
            mPlatform = null;
        }
    }

    public override void NoMoreTouchOnMe()
    {
        if (mFollow)
        {
            SomeChosen = mFollow = false;
            RaycastHit hit = new RaycastHit();
            Ray ray = new Ray(collider.bounds.center, Vector3.forward);

            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, TouchManager.IgnoreRayMask))
            {
                Transform trans = hit.collider.transform;
                if (trans.name == "platform")
                    SetPlatform(trans);
                else
                    NotPlaced();
            }
            else
                NotPlaced();
        }
    }

    private void SetPlatform(Transform platform)
    {
        mFlipDesk.AddTmpChild(Trans);
        mPlatform = platform;
        trans.position = platform.position;
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        // A disabled collider makes later raycasts miss this platform, so it stays taken.
        mPlatform.collider.enabled = false;

        mFlipDesk.AddModel(this);
    }

    private void NotPlaced() 
    {
        if (mPlatform != null)
        {
            mPlatform.collider.enabled = true;
            mPlatform = null;
        }

        mFlipDesk.RemoveModel(this);
        GOPool.INSTANCE.PutToPool(gameObject, false);
    }
}
