/*
 * Draggable photo for the order game that tracks the frame it sits in and whether that frame
 * shares its parent's tag. On release, a forward raycast finds a free frame or an already placed
 * photo, whose frame it takes over. If nothing is hit, the photo returns to its origin. A frame's
 * collider stays disabled while a photo occupies it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Games/Gallery/Order/Order Gallery Object")]
public class OrderGalleryObject : DragAndDrop
{
    private GameObject mRightFrame;
    private GameObject mFrame;

    private bool mPlacedCorrectly = false;

    public GameObject RightFrame { get { return mRightFrame; } set { mRightFrame = value; } }
    public GameObject MFrame { get { return mFrame; } set { mFrame = value; } }
    public bool MPlaced { get { return (mFrame != null); } }
    public bool MPlacedCorrectly { get { return mPlacedCorrectly; } set { mPlacedCorrectly = value; } }

    public override void Start()
    {
        base.Start();
        App.InGame = true;
        // The right frame is the Frame-tagged object whose parent tag equals this photo's parent
        // tag, and if several match the last one found wins. The tag is set by ReplaceProxies
        // before this component is added, so Start sees the final tag.
        GameObject[] frames = GameObject.FindGameObjectsWithTag("Frame");

        for(int i = 0; i < frames.Length; ++i)
            if(frames[i].transform.parent.tag == gameObject.transform.parent.tag)
                mRightFrame = frames[i];
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnTouchBegan()
    {
        // When nothing else is chosen, the photo is brought back to its origin depth before
        // dragging.
        if(!SomeChosen)
        {
            Vector3 newPos = Trans.position;
            newPos.z = Origin.z;
            Trans.position = newPos;
        }
        base.OnTouchBegan();
        // Lifting a placed photo frees its frame.
        if(mFrame != null && mFollow)
            UnlinkFromFrame();
    }

    public override void OnTouchEnded()
    {
        base.OnTouchEnded();
        NoMoreTouchOnMe();

        GameObject wantedPlace = IsPlaceable();

        if(wantedPlace == null)
            BackToOrigin();
        else
        {
            // The old frame is freed before the new one is taken.
            UnlinkFromFrame();
            mFrame = wantedPlace;
            transform.position = mFrame.transform.position;
            mFrame.collider.enabled = false;

            // A photo whose parent is tagged Photo2 is correct only in a frame whose parent is
            // also tagged Photo2.
            if(gameObject.transform.parent.tag == mFrame.transform.parent.tag)
                mPlacedCorrectly = true;
            else
                mPlacedCorrectly = false;
        }
    }

    public GameObject IsPlaceable()
    {
        RaycastHit hit = new RaycastHit();
        // The ray runs along +Z from the photo's bounds centre, restricted by
        // TouchManager.IgnoreRayMask.
        Ray ray = new Ray(collider.bounds.center, Vector3.forward);


        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, TouchManager.IgnoreRayMask))
        {
            GameObject hitObject = hit.collider.gameObject;
            if (hitObject.tag == "Frame")
                return hitObject;
            else if (hitObject.tag == "ResGalleryObject")
            {
                // Dropping onto a placed photo sends that photo home and takes its frame, read
                // before BackToOrigin clears it. If that photo held no frame, res is null and the
                // dropped photo goes back too.
                OrderGalleryObject tmp = hitObject.GetComponent<OrderGalleryObject>();
                GameObject res = tmp.MFrame;
                tmp.BackToOrigin();
                return res;
            }
                return null;
        }
        else
            return null;
    }

    public override void BackToOrigin()
    {
        base.BackToOrigin();
        UnlinkFromFrame();
    }

    public void UnlinkFromFrame()
    {
        // Re-enables the frame's collider so raycasts can target it again.
        if (mFrame != null && !mFrame.collider.enabled)
            mFrame.collider.enabled = true;
        mFrame = null;
        mPlacedCorrectly = false;
    }
}
