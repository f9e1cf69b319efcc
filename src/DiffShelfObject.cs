/*
 * A touchable shelf item. The first touch or drag on it blocks further touches, pushes the item
 * away with physics and tells its subtask whether this was the differing object. MSubtask must be
 * assigned before any touch arrives.
 */
using UnityEngine;

public class DiffShelfObject : FirstScript, ITouchable
{
    public const int ADD_FORCE = 400;

    private bool mDiffers = false;
    public bool MDiffers
    {
        get { return mDiffers; }
        set { mDiffers = value; }
    }

    private ShelfSubtask mSubtask;
    public ShelfSubtask MSubtask
    {
        get { return mSubtask; }
        set { mSubtask = value; }
    }

    public void OnTouchBegan()
    {
        Touched();
    }

    public void OnTouchMoved()
    {
        Touched();
    }

    public void OnTouchEnded() { }

    void Touched()
    {
        TouchManager.AllowedToTouch = false;
        ShelfSubtask.PushObject(gameObject);

        if (MDiffers)
        {
            MSubtask.FinishedCorrectly();
        }
        else
        {
            MSubtask.FinishedIncorrectly();
        }
    }
}
