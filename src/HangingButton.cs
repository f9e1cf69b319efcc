/*
 * Draws an IMGUI repeat button that hangs on a rope. While pressed, swipe movement scaled by
 * DIFF_MULTIPLICATOR moves the button and the rope, and moving the button past mAmplitude
 * activates it. One Update overload is called per GUI pass and returns true on the activating
 * pass; after release the button rolls back at mSpeedOfRollingUp per real second.
 */
using UnityEngine;

public class HangingButton
{
    public const float DIFF_MULTIPLICATOR = 0.3f;
    public const float ROPE_WIDTH = 15f;
    public const string NORMAL_STYLE = "jisl";
    public const string ACTIVE_STYLE = "jislActive";

    public float mSpeedOfRollingUp = 100;

    public Texture2D mRopeImg;

    public VerticalSwipe mSwipe;

    public Rect mRopeCover;
    public Rect mButton;
    public Rect mRope;

    public bool mCallOnce = true;
    public bool mIsTouched;
    public bool mActivated;
    public bool mArtificialTouch;

    public string mStyle;

    public float mChange;
    public float mAmplitude;
    public float mOrigBtnY;
    public float mOrigRopeY;

    public HangingButton(float pLeft, float pTop, float pWidth, float pHeight, Texture2D pRopeImg, VerticalSwipe pSwipe)
    {
        mButton = GUIManager.RectByPercent(pLeft, pTop, pWidth, pHeight);
        mOrigBtnY = mButton.y;

        // Centres the rope over the button in percent units; e.g. left 40 and width 20 give 40 +
        // 10 - 7.5 = 42.5.
        var ropeLeft = pLeft + pWidth * 0.5f - ROPE_WIDTH * 0.5f;
        var ropeTop = pTop - 22.5f + 1.35f;
        mRope = GUIManager.RectByPercent(ropeLeft, ropeTop, ROPE_WIDTH, 30);
        mOrigRopeY = mRope.y;

        // For activation the button must travel more than half the rope's height past its rest y.
        mAmplitude = mOrigBtnY + 0.5f * mRope.height;

        mStyle = NORMAL_STYLE;
        mRopeImg = pRopeImg;
        mSwipe = pSwipe;
        mRopeCover = GUIManager.RectByPercent(-1, -30.45f, 100, 30);
    }

    public bool Update(string pContent)
    {
        BeforeButtonCheckLogic();
        if (GUI.RepeatButton(mButton, pContent, mStyle))
            InsideButton();
        return AfterButtonCheckLogic();
    }

    public bool Update(Texture2D pContent)
    {
        BeforeButtonCheckLogic();
        if (GUI.RepeatButton(mButton, pContent, mStyle))
            InsideButton();
        return AfterButtonCheckLogic();
    }

    private void BeforeButtonCheckLogic()
    {
        // Activation is reset at the start of each pass, so Update returns true for one pass only.
        mActivated = false;
        GUI.Label(mRope, mRopeImg);
        GUI.Label(mRopeCover, string.Empty, "black");
    }

    private void InsideButton()
    {
        if (mCallOnce)
        {
            mIsTouched = true;
            mStyle = ACTIVE_STYLE;
            mCallOnce = false;
            // The initial drop of 10% of the rope height happens only at rest, so a press during
            // roll-back does not make the button jump.
            if (Mathf.Approximately(mButton.y, mOrigBtnY))
            {
                mChange = 0.1f * mRope.height;
                mButton.y += mChange;
                mRope.y += mChange;
            }
        }
    }

    private bool AfterButtonCheckLogic()
    {
        if (mIsTouched)
        {
            mChange = mSwipe.MDiff * DIFF_MULTIPLICATOR;
            if (mButton.y <= mAmplitude)
            {
                // The swipe moves the button only while it sits between its rest y and the
                // threshold.
                if (mButton.y >= mOrigBtnY)
                {
                    mButton.y -= mChange;
                    mRope.y -= mChange;
                }
            }
            else
                mActivated = true;
        }
        else if (mButton.y - mSpeedOfRollingUp * Clock.RealDelta > mOrigBtnY)
        {
            // A full step is taken only if the button stays past its rest y; e.g. speed 100 over a
            // 0.02 s frame moves 2 units, and a smaller remainder snaps it to rest.
            mChange = mSpeedOfRollingUp * Clock.RealDelta;
            mButton.y -= mChange;
            mRope.y -= mChange;
        }
        else
        {
            mButton.y = mOrigBtnY;
            mRope.y = mOrigRopeY;
        }

        // The press ends on activation, on touch release, or after an artificial touch; an
        // activated button snaps back to rest without rolling.
        if (mActivated || (mIsTouched && TouchManager.TouchEnded) || mArtificialTouch)
        {
            mStyle = NORMAL_STYLE;
            mArtificialTouch = mIsTouched = false;
            mCallOnce = true;
            if (mActivated)
            {
                mButton.y = mOrigBtnY;
                mRope.y = mOrigRopeY;
            }
        }
        return mActivated;
    }

    public void ArtificialTouch()
    {
        mArtificialTouch = true;
        InsideButton();
    }
}
