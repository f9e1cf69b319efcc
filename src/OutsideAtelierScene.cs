/*
 * Runs the scene where the player catches dogs and drops them at the entrance. Start queues the
 * welcome lines and a reminder check that runs every 3 seconds. When the catch-the-dogs line
 * starts playing, the doors open and each dog gets a CatchableDog that calls back OnDogCaught.
 * Every catch raises a counter, and once it equals the number of dogs the next scene is invoked
 * after 4 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class OutsideAtelierScene : PlayScene<OutsideAtelierScene>
{
    /// <summary>
    /// Animation to be played while opening doors
    /// </summary>
    public AtelierDoors Doors;
    /// <summary>
    /// The set of dogs catchable by user
    /// </summary>
    public GameObject[] Dogs;
    /// <summary>
    /// Set in the inspector; nothing in this scene reads it.
    /// </summary>
    public float TimeToGreet = 2f;
    /// <summary>
    /// Entrance -- where dog should get
    /// </summary>
    public Transform Entrance;
    public Transform DistanceOnTouch;
    Mouse3D mMouse;
    bool mIsCatching;
    int mCaughtCnt = 0;
    float mLastTimeCaught;
    public float ScreenRadiusToTargetPointInWidthPercents = 0.15f;

    protected override void Start()
    {
        base.Start();
        mMouse = Singleton<Mouse3D>.INSTANCE;
        mMouse.Speak("Storyline_OutsideAtelier_WelcomeHere", null, Mouse3D.JUMP_ANIM);
        mMouse.Speak("Storyline_OutsideAtelier_LetsFindOutWhatsInside");
        mMouse.Speak("Storyline_OutsideAtelier_WalkYourselvesAndWecanEnter", null, Mouse3D.TAILWAVE_ANIM);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
        // Only this line registers the scene as an observer; its start sets up the catching.
        mMouse.Speak("Storyline_OutsideAtelier_PleaseCatchDogs", new List<IAudioObserver>() { this });

        // Calls the reminder check with no delay and then every 3 seconds for the life of the
        // scene.
        InvokeRepeating("CheckIfCatchingIsInProcess", 0, 3);
    }

    public bool AreAllCaught
    {
        // If Dogs is empty, this is true from the start, so no reminder is ever spoken.
        get { return mCaughtCnt == Dogs.Length; }
    }

    public void PrepareDogsToBeCaught()
    {
        Doors.Open();
        for (int i = 0; i < Dogs.Length; i++)
        {
            // Init runs right after AddComponent and before the new component's Start, so Target
            // is set by the time Start reads it.
            CatchableDog dog = Dogs[i].AddComponent<CatchableDog>();
            dog.Init(DistanceOnTouch, Entrance, ScreenRadiusToTargetPointInWidthPercents, OnDogCaught);
        }
    }

    public void OnDogCaught()
    {
        // Positive feedback is given only when no audio is playing, so it never interrupts a
        // spoken line.
        if (!PersistentSingleton<AudioManager>.INSTANCE.IsPlaying)
        {
            Singleton<FeedbackManager>.INSTANCE.PositiveFeedback();
        }
        mCaughtCnt += 1;
        mLastTimeCaught = Time.time;
        if (AreAllCaught)
        {
            Invoke(GO_TO_NEXT_SCENE_METHOD, 4f);
        }
    }

    public void CheckIfCatchingIsInProcess()
    {
        // Reminds the player once 15 seconds pass without a catch. For example, a catch at 10
        // seconds is followed by a reminder at the 27-second check. Resetting the time below
        // spaces later reminders at least 15 seconds apart.
        if (mIsCatching && !AreAllCaught && Mathf.Abs(mLastTimeCaught - Time.time) > 15)
        {
            if (mCaughtCnt == 0)
            {
                mMouse.Speak("Storyline_OutsideAtelier_PleaseCatchDogs");
            }
            else
            {
                mMouse.Speak("Storyline_OutsideAtelier_NotAllOfThemAreIn");
            }
            mLastTimeCaught = Time.time;
        }
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        base.NotifyOnAudioPlay(pAudioBox);
        if (pAudioBox.Name == "Storyline_OutsideAtelier_PleaseCatchDogs")
        {
            mIsCatching = true;
            mLastTimeCaught = Time.time;
            // The doors open and the dogs become catchable just as the instruction starts playing,
            // not after it ends.
            PrepareDogsToBeCaught();
        }
    }
}
