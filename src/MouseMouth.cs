/*
 * Animates the mouth while line audio plays. As an audio observer, it adds each clip's length to a
 * countdown and plays Talking. Update counts the time down and plays Smile when it runs out.
 * ShutUp ends the talking at once and removes the current audio from the AudioManager.
 */
using UnityEngine;

public class MouseMouth : Singleton<MouseMouth>, IAudioObserver
{
    public delegate void TalkingAction();

    public Animator mMouthAnim;

    public TalkingAction OnTalkingStart;

    public bool IsTalking
    {
        get
        {
            return mTimeOfTalking > 0;
        }
    }

    private float mTimeOfTalking;

    private AudioBox mAudioBox;

    private void Update()
    {
        if(mTimeOfTalking > 0)
        {
            mTimeOfTalking -= Time.deltaTime;
            if(mTimeOfTalking < 0)
            {
                StopTalking();
            }
        }
    }

    public void TalkFor(float pSeconds)
    {
        // Time is added, not set: with 2 seconds left and a 3-second clip, the mouth talks for 5
        // more seconds.
        mTimeOfTalking += pSeconds;
        mMouthAnim.Play("Talking", -1, 0f);
        if(OnTalkingStart != null)
        {
            OnTalkingStart();
        }
    }

    public void StopTalking()
    {
        mTimeOfTalking = 0f;
        mMouthAnim.Play("Smile", -1, 0f);
    }

    public void ShutUp()
    {
        StopTalking();
        // mAudioBox is set only while a clip with audio is playing.
        if(mAudioBox != null)
        {
            PersistentSingleton<AudioManager>.INSTANCE.RemoveAudio(mAudioBox.Name, true);
        }
    }

    public void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        if(pAudioBox.Clip != null)
        {
            mAudioBox = pAudioBox;
            TalkFor(pAudioBox.Clip.length);
        }
    }

    public void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        mAudioBox = null;
    }
}
