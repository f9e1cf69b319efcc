/*
 * Plays a scripted phone call as a chain of queued voice lines, timed animations and name-based
 * Invoke calls. When the opening lines finish, the phone rings, the dogs wake and the camera zooms
 * onto the table. WakeDogs and MakeDogsMove then hand off, after delays, to the fetching animation
 * and the zoom onto the mouse. Accepting the call on the phone queues the whole dialogue at once.
 * For each line the scene observes, the audio callbacks start the phone's talking vibration when
 * the line begins and return it to idle when it ends. Two seconds after the goodbye ends, the
 * scene moves on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// There is a talk between Helen and Niva.
/// </summary>
public class NivaCallScene : PlayScene<NivaCallScene> 
{
    /// <summary>
    /// Niva calling Helen
    /// </summary>
	public RingingPhone Phone;
    /// <summary>
    /// Animates dogs waking up
    /// </summary>
	public Animator SleepingDogsAnimator;
    /// <summary>
    /// Camera's animation
    /// </summary>
	public Animator CameraAnimator;
    /// <summary>
    /// Mouse double's animation
    /// </summary>
	public Animator MouseExtraAnimator;
    /// <summary>
    /// Helen's mouse animation
    /// </summary>
	public Animator HelenMouseAnimator;
    /// <summary>
    /// Sleeping dogs
    /// </summary>
	public GameObject SleepingDogs;
    /// <summary>
    /// Awaken dogs
    /// </summary>
	public GameObject AwakenDogs;

    protected override void Start()
    {
        base.Start();
        Phone.OnCallAccepted += OnCallAccepted;
        // Not given an observer list, so it appears in neither audio callback.
        Mouse3D.SpeakS("Storyline_NivaCall_GreatWeHaveSnackForEveryone");
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
		// Only this final opening line registers the scene, so its end starts the ringing
		// sequence.
		Mouse3D.SpeakS("Storyline_NivaCall_SilentlyWeMadeThemTired", new List<IAudioObserver>() { this });
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
		// The tail wave starts with the line, not after it.
		if (pAudioBox.Name == "Storyline_NivaCall_WhoTheHellIsCalling")
        {
            Singleton<Mouse3D>.INSTANCE.PlayAnim(Mouse3D.TAILWAVE_ANIM, 0.02f, 0);
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_HiThereAdam")
        {
            // Each of Niva's lines makes the phone vibrate as if she were speaking; the matching
            // finish handler returns it to idle.
            Phone.StartTalking();
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_WhatAreTheyDoingNow")
        {
            Phone.StartTalking();
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_ArentTheyBotheringYou")
        {
            Phone.StartTalking();
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_IPlanToStayHereForThreeWeeksMore")
        {
            Phone.StartTalking();
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_GoodbyeAdam")
        {
            Phone.StartTalking();
        }
        // The base handlers are called after the scene's own checks.
        base.NotifyOnAudioPlay(pAudioBox);
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
		if (pAudioBox.Name == "Storyline_NivaCall_SilentlyWeMadeThemTired")
        {
            // Invoked by name on the phone, so the string must match a RingingPhone method. With
            // the 1.7 and 2.5 second delays below, the ringing starts before the dogs wake and the
            // camera zoom comes last.
            Phone.Invoke("StartRinging", 1.5f);
            Invoke("WakeDogs", 1.7f);
            Invoke("ZoomCameraOnTable", 2.5f);
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_LookItIsNivaCalling")
        {
            // This line is queued by RingingPhone.ItIsNivaCalling with this scene as its observer.
            HelenMouseAnimator.SetTrigger("Calling");
        }
        else if (pAudioBox.Name == "Storyline_NivaCall_Niva_HiThereAdam")
        {
            Phone.StopVibrating();
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_WhatAreTheyDoingNow")
        {
            Phone.StopVibrating();
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_ArentTheyBotheringYou")
        {
            Phone.StopVibrating();
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_IPlanToStayHereForThreeWeeksMore")
        {
            Phone.StopVibrating();
        }
		else if (pAudioBox.Name == "Storyline_NivaCall_Niva_GoodbyeAdam")
        {
            Phone.StopVibrating();
            // Only the last line of the dialogue ends the scene, two seconds after it finishes.
            Invoke(GO_TO_NEXT_SCENE_METHOD, 2f);
        }
        base.NotifyOnAudioFinish(pAudioBox);
    }

    private void ZoomCameraOnTable()
    {
        CameraAnimator.SetTrigger("ZoomOnTable");
    }

    private void ZoomCameraOnMouse()
    {
        HelenMouseAnimator.SetTrigger("MobileOnTheWay");
        CameraAnimator.SetTrigger("ZoomOnMouse");
    }

    private void WakeDogs()
    {
        MouseExtraAnimator.SetTrigger("ShockJump");
		Mouse3D.SpeakS("Storyline_NivaCall_WhoTheHellIsCalling", new List<IAudioObserver>() { this });
        SleepingDogsAnimator.SetTrigger("WakeThem");
        // In total, 2 seconds after waking the dogs are swapped, and 5 seconds after that the
        // camera zooms onto the mouse.
        Invoke("MakeDogsMove", 2f);
    }

    private void MakeDogsMove()
    {
        // The sleeping group is hidden and a separate awake group is shown.
        SleepingDogs.SetActive(false);
        AwakenDogs.SetActive(true);
        HelenMouseAnimator.SetTrigger("FetchMobile");
        Invoke("ZoomCameraOnMouse", 5f);
    }

    public void OnCallAccepted()
    {
        // The whole dialogue is queued at once, alternating Niva's lines, which register this
        // scene, with the mouse's replies, after half a second of silence.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_NivaCall_Niva_HiThereAdam", new List<IAudioObserver>() { this });
        Mouse3D.SpeakS("Storyline_NivaCall_TheyAreSweetNoWorries");
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_NivaCall_Niva_WhatAreTheyDoingNow", new List<IAudioObserver>() { this });
		Mouse3D.SpeakS("Storyline_NivaCall_TheyWereSleepingMomentAgo");
        
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_NivaCall_Niva_ArentTheyBotheringYou", new List<IAudioObserver>() { this });
		Mouse3D.SpeakS("Storyline_NivaCall_AreYouComingTomorrow");
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_NivaCall_Niva_IPlanToStayHereForThreeWeeksMore", new List<IAudioObserver>() { this });
		Mouse3D.SpeakS("Storyline_NivaCall_EnjoyYourselfNiva");
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Storyline_NivaCall_Niva_GoodbyeAdam", new List<IAudioObserver>() { this });
    }

    private void OnDestroy()
    {
        if (Phone != null)
        {
            // Unhooks the handler so the phone's action does not keep a reference to this
            // destroyed scene.
            Phone.OnCallAccepted -= OnCallAccepted;
        }
    }
}
