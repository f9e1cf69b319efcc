/*
 * Base for gallery subtasks. Start picks one random texture folder from ObjPaths, loads all its
 * textures and builds the layout sized to their count. A correct finish plays positive feedback,
 * locks touch and schedules the task notification.
 */
using UnityEngine;

public class GallerySubtask : ReplacingSubtask
{
    public string[] ObjPaths;

    protected Texture2D[] mTextures;
    protected GameObject[] mCanvases;

    public GallerySubtask() : base() { }

    public override void Start()
    {
		RestartStats();
        string path = ObjPaths[Rand.Int(0, ObjPaths.Length)];
        mTextures = Resources.LoadAll<Texture2D>(path);
        // A folder with 4 textures loads the "size4" layout, so each folder's texture count must
        // match an existing layout.
        layoutResPath = "gallery/order/layout/size" + mTextures.Length;
        CreateLayout();
        ReplaceProxies();
        TouchManager.AllowedToTouch = true;
        evaluating = true;
    }

    public override void PauseStats() { }

    public override void End()
    {
        base.End();
        TouchManager.AllowedToTouch = false;
        WaitToNotifyTaskOnEnd(2f, 3f, 1f);
    }

    public override void FinishedCorrectly()
    {
        // evaluating stops a second finish from counting twice.
        if (evaluating)
        {
            evaluating = false;
            IsFinished = true;
            Finished();
            FeedbackManager.INSTANCE.PositiveFeedback();
            End();
        }
    }
}
