/*
 * Makes each object of a same-or-different pair touchable: touching one is the player's claim that
 * the pair differs, and it pushes both off the shelf before its subtask judges that claim.
 */
using UnityEngine;

public class SameShelfObject : FirstScript, ITouchable
{
    #region Constants

    public const int ADD_FORCE = 400;
    #endregion

    #region Properties
    private bool mDiffers;

    /// <summary>
    /// Set to the pair's shared flag, so both objects of a pair hold the same value.
    /// </summary>
    public bool MDiffers
    {
        get { return mDiffers; }
        set { mDiffers = value; }
    }

    private SameShelfSubtask mSubtask;

    public SameShelfSubtask MSubtask
    {
        get { return mSubtask; }
        set { mSubtask = value; }
    }
    #endregion

    #region MonoBehavior
    void Start()
    {
    }

    void Update()
    {
    }
    #endregion

    #region Touch
    public void OnTouchBegan()
    {
        Touched();
    }

    public void OnTouchMoved()
    {
    }

    public void OnTouchEnded()
    {
    }

    private void Touched()
    {
        // A pair already judged, by the bell or a touch, is not judged again.
        if (this.MSubtask.Evaluated) return;

        this.MSubtask.PushObjectFromShelf();

        if (this.MDiffers)
        {
            this.MSubtask.FinishedCorrectly();
        }
        else
        {
            this.MSubtask.ShowSolution();
            this.MSubtask.FinishedIncorrectly();               
        }
    }

    public void PushFromShelf()
    {
        // Integer Random.Range excludes its top, so the sideways part is one of -0.3 to 0.3 in
        // steps of 0.1.
        float diffHorizontal = UnityEngine.Random.Range(-3, 4) / 10.0f;
        Vector3 force = Camera.main.transform.forward + Camera.main.transform.up * .2f + Camera.main.transform.right * diffHorizontal;
        rigidbody.AddForce(force * ADD_FORCE);
        // Moving to the untouchable layer keeps a pushed object from being touched again while it
        // falls.
        this.gameObject.layer = TouchManager.LAYER_NOT_TOUCHABLE;
    }

    #endregion
}
