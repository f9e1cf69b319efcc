/*
 * Plays spoken praise or correction clips that escalate with streaks. FeedbackManager forwards
 * each call to a FeedbackStateMachine, whose current FeedbackState picks a clip, queues it with
 * the AudioManager and returns the next state. Consecutive correct answers climb two higher
 * positive levels and consecutive wrong ones two higher negative levels. After the level-3 clip
 * the machine drops back to neutral.
 */
using UnityEngine;
using SmartLocalization;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Management/Feedback Manager")]
public class FeedbackManager : Singleton<FeedbackManager>
{
    public static bool sFeedbackExpected = false;
    protected FeedbackStateMachine mFeedbackMachine;

    void Start()
    {
        sFeedbackExpected = false;
        mFeedbackMachine = new FeedbackStateMachine();
    }
	
    void Update() { }

    public void PositiveFeedback(bool pLockTouch = false)
    {
        sFeedbackExpected = true;
        mFeedbackMachine.PositiveFeedback(pLockTouch);
    }

    public void NegativeFeedback(bool pLockTouch = false)
    {
        sFeedbackExpected = true;
        mFeedbackMachine.NegativeFeedback(pLockTouch);
    }
}

public class FeedbackState : IAudioObserver
{
    protected AudioClip[] mPositiveFeedbacks;
    protected AudioClip[] mNegativeFeedbacks;

    public FeedbackState mCorrect;
    public FeedbackState mIncorrect;

    protected int mLastPositiveIndex;
    protected int mLastNegativeIndex;

    public FeedbackState(string pPositiveFeedbacksPath, string pNegativeFeedbacksPath)
    {
        // Resources.LoadAll returns every AudioClip in that Resources folder, and an empty or
        // missing folder gives an empty array, which the feedback methods treat as silence.
        mPositiveFeedbacks = Resources.LoadAll<AudioClip>(pPositiveFeedbacksPath);
        mNegativeFeedbacks = Resources.LoadAll<AudioClip>(pNegativeFeedbacksPath);
        // Both transitions default to this state, so a state left unwired keeps using its own
        // clips.
        mCorrect = mIncorrect = this;
    }

    public FeedbackState(AudioClip[] pPositiveFeedbacks, AudioClip[] pNegativeFeedbacks)
    {
        mPositiveFeedbacks = pPositiveFeedbacks;
        mNegativeFeedbacks = pNegativeFeedbacks;
        mCorrect = mIncorrect = this;
    }

    public FeedbackState PositiveFeedback(bool pLockTouch = false)
    {
        int index = -1;
        // With no clips nothing plays but the transition still happens, and with one clip index 0
        // is always used. With more, the loop redraws until the index differs from the last one
        // played: with 3 clips and last index 1, drawing 1 retries and drawing 2 plays clip 2. The
        // last index starts at 0, so the first pick is never clip 0.
        if (mPositiveFeedbacks.Length <= 1)
        {
            index = 0;
            if (mPositiveFeedbacks.Length <= 0)
                return mCorrect;
        }
        else while (index < 0)
        {
            index = Random.Range(0, mPositiveFeedbacks.Length);
            if (index == mLastPositiveIndex)
                index = -1;
        }
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(mPositiveFeedbacks[index], GetObservers(pLockTouch));
        mLastPositiveIndex = index;
        return mCorrect;
    }

    /// <summary>
    /// Same selection as PositiveFeedback, with its own last-index memory, returning mIncorrect.
    /// </summary>
    public FeedbackState NegativeFeedback(bool pLockTouch = false)
    {
        int index = -1;
        if (mNegativeFeedbacks.Length <= 1)
        {
            index = 0;
            if (mNegativeFeedbacks.Length <= 0)
                return mIncorrect;
        }
        else while (index < 0)
        {
            index = Random.Range(0, mNegativeFeedbacks.Length);
            if (index == mLastNegativeIndex)
                index = -1;
        }
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(mNegativeFeedbacks[index], GetObservers(pLockTouch));
        mLastNegativeIndex = index;
        return mIncorrect;
    }

    /// <summary>
    /// MouseMouth is added only when it exists in the scene, and TouchManager only when the caller
    /// asked to lock touch for the clip.
    /// </summary>
    private List<IAudioObserver> GetObservers(bool pLockTouch)
    {
        List<IAudioObserver> observers = new List<IAudioObserver>();

        if (Singleton<MouseMouth>.INSTANCE != null)
            observers.Add(Singleton<MouseMouth>.INSTANCE);

        if (pLockTouch)
            observers.Add(PersistentSingleton<TouchManager>.INSTANCE);

        return observers;
    }

    public void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        TouchManager.LockFor(pAudioBox.Clip.length);
    }

    public void NotifyOnAudioFinish(AudioBox pAudioBox) { }
}

public class FeedbackStateMachine
{
    protected FeedbackState mCurrentState;
    protected FeedbackState mNeutral, mP1, mP2, mN1, mN2;

    public FeedbackStateMachine()
    {
        // The localized text values are Resources folder paths, and each non-neutral state raises
        // only one side, positive or negative, above level 1.
        mNeutral = new FeedbackState
        (
            LanguageManager.Instance.GetTextValue("FeedbackPositive_Level1"),
            LanguageManager.Instance.GetTextValue("FeedbackNegative_Level1")
        );

        mP1 = new FeedbackState
        (
            LanguageManager.Instance.GetTextValue("FeedbackPositive_Level2"),
            LanguageManager.Instance.GetTextValue("FeedbackNegative_Level1")
        );

        mP2 = new FeedbackState
        (
            LanguageManager.Instance.GetTextValue("FeedbackPositive_Level3"),
            LanguageManager.Instance.GetTextValue("FeedbackNegative_Level1")
        );

        mN1 = new FeedbackState
        (
            LanguageManager.Instance.GetTextValue("FeedbackPositive_Level1"),
            LanguageManager.Instance.GetTextValue("FeedbackNegative_Level2")
        );

        mN2 = new FeedbackState
        (
            LanguageManager.Instance.GetTextValue("FeedbackPositive_Level1"),
            LanguageManager.Instance.GetTextValue("FeedbackNegative_Level3")
        );

        // Correct answers lead from Neutral, N1 and N2 to P1, from P1 to P2 and from P2 to
        // Neutral. Wrong answers mirror this through N1 and N2. Three correct answers from neutral
        // play levels 1, 2 and 3, and the fourth plays level 1 again.
        mNeutral.mCorrect = mN1.mCorrect = mN2.mCorrect = mP1;
        mNeutral.mIncorrect = mP1.mIncorrect = mP2.mIncorrect = mN1;
        mP1.mCorrect = mP2;
        mN1.mIncorrect = mN2;
        mP2.mCorrect = mN2.mIncorrect = mNeutral;

        mCurrentState = mNeutral;
    }

    public void PositiveFeedback(bool pLockTouch = false)
    { mCurrentState = mCurrentState.PositiveFeedback(pLockTouch); }

    public void NegativeFeedback(bool pLockTouch = false)
    { mCurrentState = mCurrentState.NegativeFeedback(pLockTouch); }
}
