/*
 * Shows a bell button in the screen corner and prompts an idle player to ring it. Update counts an
 * idle timer down each frame and resets it while a touch is active or audio plays. OnGUI turns a
 * permitted press into OnBellRang, which evaluates the current game's task and then notifies
 * OnRang listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/GUI/Bell")]
public class Bell : Singleton<Bell>
{
    #region Attibutes
    public Texture2D BellImg;
    public AudioClip BellRing;
    /// <summary>
    /// When player stop playing, how time the bell should wait to ask play again?
    /// </summary>
    public float RepeatTimerDefault = 20;

    /// <summary>
    /// Start overwrites this with RepeatTimerDefault before the first Update, so this initial value
    /// is never counted down.
    /// </summary>
    private float mRepeatTimer = 30.0f;
    /// <summary>
    /// Static, so the prompt in RingBellInstruction plays once for the whole run, not once per
    /// bell.
    /// </summary>
    private static bool sInstructed = false;
    protected Rect mBellButton;
    #endregion

    public Action OnRang;

    #region CallBacks


    public void Start()
    {
        mBellButton = GUIManager.SqrByPercent(90, 84, 10);
        ResetTimer();
    }

    public void Update()
    {
        if (TouchManager.IsTouched || PersistentSingleton<AudioManager>.INSTANCE.IsPlaying)
        {
            ResetTimer();
        }
        else
        {
            // Example: with the default of 20, about 20 seconds with no touch and no audio queue
            // the prompt.
            mRepeatTimer -= Time.deltaTime;
            if (mRepeatTimer < 0)
            {
                PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Game_RingBell", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
                ResetTimer();
            }
        }
    }

    public void OnGUI()
    {
        GUI.matrix = GUIManager.INSTANCE.responsiveMatrix;

        if (GUI.Button(mBellButton, BellImg, "label") && TouchManager.AllowedToTouch)
        {
            this.OnBellRang();
        }
    }

    #endregion

    public virtual void OnBellRang()
    {
        PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(BellRing);

        if (App.CurrentGame != null)
        {
            App.CurrentGame.Task.Evaluate();
        }

        if (this.OnRang != null)
        {
            this.OnRang();
        }
    }

    #region Aux

    public void ResetTimer()
    {
        mRepeatTimer = RepeatTimerDefault;
    }

    public void RingBellInstruction()
    {
        if (!sInstructed)
        {
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Game_RingBell", new List<IAudioObserver>{Singleton<MouseMouth>.INSTANCE});
            sInstructed = true;
            ResetTimer();
        }
    }

    #endregion

}
