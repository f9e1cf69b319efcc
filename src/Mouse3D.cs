/*
 * Controls the mouse character's touch events, animation and speech. For the three pause keys,
 * Speak enqueues a silence clip. For any other key, it queues the line's audio with this object
 * and its MouseMouth added as observers. A requested animation is stored under the line key, and
 * NotifyOnAudioPlay starts it after its delay when the AudioManager reports that audio beginning.
 * Touch callbacks are forwarded only while the app is not paused, and turning is handed to the
 * Turning component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class Mouse3D : Singleton<Mouse3D>, IAudioObserver, ITouchable
{
    public const string ONE_SEC_PAUSE = "silanceOneSec";
    public const string HALF_SEC_PAUSE = "silanceHalfSec";
    public const string QUARTER_SEC_PAUSE = "silanceQuarterSec";

    public const string IDLE_ANIM = "idle";
    public const string CLAPPING_ANIM = "clapping";
    public const string WAVING_ANIM = "waving";
    public const string TAILWAVE_ANIM = "tailWhipRight";
    public const string JUMP_ANIM = "happyJump";

    public const string START_WALK_RIGHT = "rightStep";

    public Animator Animator;
    public MouseMouth Mouth;
    public Turning MyTurning;

    public Transform Trans { get {return mTrans;}}
    private Transform mTrans;

    /// <summary>
    /// Keyed by line key; an entry is played when the audio with that name begins and is
    /// overwritten, or dropped if it has no animation, when the line is spoken again.
    /// </summary>
    private Dictionary<string, PlayAnimation> mWaitingAnimations;

    public Action OnTouchBeganAction;
    public Action OnTouchMovedAction;
    public Action OnTouchEndedAction;

    protected override void Awake()
    {
        base.Awake();
        mTrans = transform;
        mWaitingAnimations = new Dictionary<string, PlayAnimation>();
    }

    public void TurnToward(Transform pTargetTrans)
    {
        MyTurning.TurnToward(pTargetTrans);
    }

    public void TurnToward(Vector3 pPosition)
    {
        MyTurning.TurnToward(pPosition);
    }

    public void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        if(mWaitingAnimations.ContainsKey(pAudioBox.Name))
        {
            // PlayAnim on the stored entry waits SecondsToStart, then crossfades on layer 0; the
            // entry's LayerIndex of -1 is not used.
            StartCoroutine(PlayAnim(mWaitingAnimations[pAudioBox.Name]));
        }
    }

    public void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
    }

    public void OnTouchBegan()
    {
        // Touches during a pause are dropped here.
        if(OnTouchBeganAction != null && !App.SPaused)
        {
            OnTouchBeganAction();
        }
    }

    public void OnTouchMoved()
    {
        if(OnTouchMovedAction != null && !App.SPaused)
        {
            OnTouchMovedAction();
        }
    }

    public void OnTouchEnded()
    {
        if(OnTouchEndedAction != null && !App.SPaused)
        {
            OnTouchEndedAction();
        }
    }

    /// <summary>
    /// Always uses layer 0; pNormalizedTime sets where in the target state playback begins.
    /// </summary>
    public void PlayAnim(string pAnimName, float pCrossFadeTime = 0.02f, float pNormalizedTime = 0f)
    {
        Animator.CrossFade(pAnimName, pCrossFadeTime, 0, pNormalizedTime);
    }

    public IEnumerator PlayAnim(PlayAnimation pAnimationContainer)
    {
        yield return new WaitForSeconds(pAnimationContainer.SecondsToStart);
        PlayAnim(pAnimationContainer.AnimationName);
    }

    /// <summary>
    /// A static shortcut that speaks through the Mouse3D singleton instance.
    /// </summary>
    public static void SpeakS(string pMouseLineKey, List<IAudioObserver> pObservers = null, string pAnimationName = "", float pAnimationDelay = 0f)
    {
        Singleton<Mouse3D>.INSTANCE.Speak(pMouseLineKey, pObservers, pAnimationName, pAnimationDelay);
    }

    public void Speak(string pMouseLineKey, List<IAudioObserver> pObservers = null, string pAnimationName = "", float pAnimationDelay = 0f)
    {
        switch(pMouseLineKey)
        {
        // Pause keys only add a silence clip: no observers are attached and no animation is
        // stored.
        case ONE_SEC_PAUSE:
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
            break;
        case HALF_SEC_PAUSE:
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
            break;
        case QUARTER_SEC_PAUSE:
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceQuarterSec);
            break;
        default:
            if(pObservers == null)
            {
                pObservers = new List<IAudioObserver>();
            }
            // When the caller passes in a list, this object and the mouth are appended to that
            // same list, so the caller sees the change.
            pObservers.Add(this);
            pObservers.Add(Mouth);
            if(pAnimationName != string.Empty)
            {
                // The delay is stored as SecondsToStart and counts from the moment the audio
                // starts, not from this call.
                mWaitingAnimations[pMouseLineKey] = new PlayAnimation(pAnimationName, pAnimationDelay, -1);
            }
            else
            {
                // Spoken without an animation, the line drops the one it had before.
                mWaitingAnimations.Remove(pMouseLineKey);
            }
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(pMouseLineKey, pObservers);
            break;
        }
    }
}
