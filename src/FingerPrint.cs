using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The point of this script is to display fingerprints that are vanishing slowly -- each touch is looking
/// like a fingerprint.
/// </summary>
[AddComponentMenu("Scripts/Gui/Finger Print")]
public class FingerPrint : Singleton<FingerPrint>
{
    /// <summary>
    /// Multiplied by the GUI scale in Start to size the fingerprint.
    /// </summary>
    const float SCALE = 0.8f;
    /// <summary>
    /// touch is not counted during to be shown if it's to close to previus touch;
    /// </summary>
    public const float TOUCH_DISTANCE_RATIO = 0.3f;

    /// <summary>
    ///  Finger print "texture" leffts in screen.
    /// </summary>
    public float mTimer = 0;
    /// <summary>
    /// Texture as a fingerprint.
    /// </summary>
    public Texture2D mFingerPrint;
    /// <summary>
    /// Shows in how many previous touches a new one is an extention.
    /// </summary>
    public int mLimitOfFingerPrints = 15;
    /// <summary>
    /// Time in wich fingerprint to. Its better to be locator of GUIManager, onyl than all screen will be covered by fingerprints.
    /// </summary>
    public float mTimeOfVisibility = 2;
    //rects collection for each mouse touch include currently touching moment
    protected Queue<Rect> mQueue;
    protected float rectX;
    protected float rectY;
    //scale of the fingerprint.
    protected float mScale = .2f;
    protected Vector2 mPoint = new Vector2();

    private void Start()
    {
        mQueue = new Queue<Rect>();
        mScale = SCALE * GUIManager.SScale.y;
    }

    private void OnGUI()
    {
        // OnGUI may run several times per frame; the timer advances only on the repaint, once per
        // frame.
        if (Event.current.type == EventType.Repaint)
            mTimer += Time.deltaTime;
        //show fingerprint for current touch.
        if (TouchManager.IsTouched && RightTouchDistance())
        {
            mTimer = 0;
            mPoint = TouchManager.TouchPosition;
            rectX = mPoint.x - mFingerPrint.width * mScale * 0.5f;
            // GUI y grows downward while touch y grows upward, so y is flipped and the texture is
            // centered.
            rectY = Screen.height - (mPoint.y + mFingerPrint.height * mScale * 0.5f);
            mQueue.Enqueue(new Rect(rectX,rectY , mFingerPrint.width * mScale, mFingerPrint.height * mScale));

            // Queue is trimmed once it reaches the limit, so at most limit minus one prints stay.
            if (mQueue.Count >= mLimitOfFingerPrints)
            {
                mQueue.Dequeue();
            }
        }

        if (mQueue.Count > 0)
        {
            foreach (Rect rect in mQueue)
            {
				GUI.Label(rect, mFingerPrint);
            }
        }

        
        // All prints vanish together when the touch ends or after the visibility time without a
        // new print.
        if (TouchManager.TouchEnded || mTimer >= mTimeOfVisibility)
        {
            mQueue.Clear();
        }
    }
    /// <summary>
    /// If the point ofthe scurrent touch distance ratio does not match minimum than method returns false.
    /// </summary>
    /// <returns>
    /// Don't show current touch.
    /// </returns>
    bool RightTouchDistance()
    {
        // A new print is added only once the touch has moved more than 0.3 of the print size along
        // either axis.
        if (Mathf.Abs(mPoint.x - TouchManager.TouchPosition.x) > (mFingerPrint.width * mScale * TOUCH_DISTANCE_RATIO))
        {
            return true;
        }
        if (Mathf.Abs(mPoint.y - TouchManager.TouchPosition.y) > (mFingerPrint.height * mScale * TOUCH_DISTANCE_RATIO))
        {
            return true;
        }
        return false;
    }
}
