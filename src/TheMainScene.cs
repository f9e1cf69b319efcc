/*
 * Runs the hub scene. With no setting, Start greets and schedules a periodic hint. With a setting,
 * it records progress, toggles objects, speaks the setting's lines and prompts the player to touch
 * the mouse. Once the prompt line starts playing, GoToNextScene is subscribed to the mouse's
 * touch; GoToNextScene unsubscribes and then loads a random or the next unlocked game, or defers
 * to the base class. In the trial, OnGUI draws a hanging buy button whose label a coroutine
 * alternates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheMainScene : PlayScene<TheMainScene> {
    protected const float TIME_TO_GREET = 300f;

    public  MainSceneSetting TheSetting;
    public  Menu3D           Menu3D;
    private bool             mIsContinuous = true;
    private HangingButton    mBuyContent;
    private string           mBtnStr, mUnlockStr, mWholeContentStr;

    /// <summary>
    /// Static, so the cooldown outlives scene reloads. Starting at -TIME_TO_GREET lets the first
    /// check pass for any Time.time above 0.
    /// </summary>
    private static float sLastGreetingTime = -TIME_TO_GREET;
    private static int   sPromptCnt        = 0;

    public HangingButton BuyContentButton {
        get { return mBuyContent; }
    }

    protected override void Start() {
        if (TheSetting == null) {
            Greet();
            EnableHint();
            Type = PlaySceneType.Main;
        }
        else {
            Type = TheSetting.PlaySceneType;
            // A Farewell variant records progress as Main, not as Farewell.
            if (Type == PlaySceneType.Farewell) {
                UserManager.CurrentUser.ReachedThisScene(PlaySceneType.Main);
            }
            else {
                UserManager.CurrentUser.ReachedThisScene(Type);
            }
            
            if (Economy.IsTrialVersion) {
				InitBuyPrompt();
            }

            TheSetting.SetSceneGameObjectActivation();
            if (mIsContinuous) {
                DisableHint();
                Continue(TheSetting.CharacterLinesKeys, TheSetting.PromptToContinue);
            }
            else {
                Greet();
                PromptToContinue();
                EnableHint();
            }
        }

        Init();
    }

    private void InitBuyPrompt() {
        mBuyContent = new HangingButton(10, 2, 20, 8,
            Singleton<GeneralGUI>.INSTANCE.mRopeImg,
            Singleton<GeneralGUI>.INSTANCE.mScrollSwipe
        );
        mBtnStr = mUnlockStr = App.Language.GetTextValue("MenuStr_Store_Unlock");
        mWholeContentStr = App.Language
                              .GetTextValue("MenuStr_Store_GetWholeContent");
        StartCoroutine(ChangeBuyBtnSign());
    }

    private void OnGUI() {
        if (Economy.IsTrialVersion) {
            Singleton<GeneralGUI>.INSTANCE.PresetOnGUI();

            // A true return from Update counts as a press and opens the store scene.
            if (mBuyContent.Update(mBtnStr)) {
                App.LoadScene("store", false);
            }
        }
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox) {
        if (pAudioBox.Name == "MainScene_TouchMe" ||
            pAudioBox.Name == "MainScene_TouchMeAndLetsGo") {
            // Subscribing when the prompt starts means touches count only from then on;
            // GoToNextScene removes the handler again.
            Singleton<Mouse3D>.INSTANCE.OnTouchBeganAction += GoToNextScene;
        }
    }

    protected virtual void Continue(string[] pCharacterLineKeys, bool pShouldPromptToContinue = true) {
        var n = pCharacterLineKeys.Length;
        for (int i = 0; i < n; i++) {
            Mouse3D.SpeakS(pCharacterLineKeys[i]);
        }

        if (pShouldPromptToContinue) {
            PromptToContinue();
        }
    }

    public void PromptToContinue() {
        // Odd counts give the short prompt; even counts, including the initial 0, give the longer
        // one.
        switch (sPromptCnt % 2) {
            case 1:
                Mouse3D.SpeakS("MainScene_TouchMe", new List<IAudioObserver> { this });
                break;

            default:
                Mouse3D.SpeakS("MainScene_TouchMeAndLetsGo", new List<IAudioObserver> { this });
                break;
        }
    }

    public void Greet() {
        // The greeting plays only when more than 300 s have passed since the last one. For
        // example, last at 100 s and now at 350 s gives 250, so there is no greeting.
        if (Mathf.Abs(sLastGreetingTime - Time.time) > TIME_TO_GREET) {
            sLastGreetingTime = Time.time;
            Mouse3D.SpeakS("MainScene_Greetings");
        }
    }

    public void EnableHint() {
        // First hint after 10 s, then every 40 s until DisableHint.
        InvokeRepeating("Hint", 10f, 40f);
    }

    public void DisableHint() {
        CancelInvoke("Hint");
    }

    public void Hint() {
        Mouse3D.SpeakS("MainScene_FindGamesWithCogWheels");
    }

    public override void GoToNextScene() {
        Singleton<Mouse3D>.INSTANCE.OnTouchBeganAction -= GoToNextScene;

        if (Type == PlaySceneType.Main) {
            string name = GetRandomGameActivity();
            App.LoadScene(name, true);
        }
        else if (Type == PlaySceneType.MainTrial) {
            string name = GetNextGameActivity();
            App.LoadScene(name, true);
        }
        else {
            base.GoToNextScene();
        }
    }

    public string GetNextGameActivity() {
        string ret = string.Empty;
        // Finds LastGameScene in Menu3D.Items and returns the first unlocked item after it,
        // wrapping to the start; iterations caps this at two passes. With items A, B (locked), C:
        // last A gives C, and last C wraps to give A. If the scene is not found, ret stays empty
        // and a random game is used.
        if (UserManager.CurrentUser.LastGameScene != string.Empty) {
            bool foundIt    = false;
            int  iterations = 0;
            for (int i = 0; i < Menu3D.Items.Length; i++) {
                if (foundIt) {
                    if (!Menu3D.Items[i].Locked) {
                        ret = Menu3D.Items[i].SceneName;
                        break;
                    }
                }
                else if (Menu3D.Items[i].SceneName == UserManager.CurrentUser.LastGameScene) {
                    foundIt = true;
                }

                if (i >= Menu3D.Items.Length - 1) {
                    iterations++;
                    if (iterations < 2) {
                        i = -1;
                    }
                    else {
                        break;
                    }
                }
            }
        }
        else {
            // With no recorded game, the trial starts here.
            ret = "panorama_shadow";
        }

        if (ret == string.Empty) {
            ret = GetRandomGameActivity();
        }

        return ret;
    }

    public string GetRandomGameActivity() {
        // Returned when every item is locked or is the last played game.
        string ret = "navigation_maze";
        System.Collections.Generic.List <Menu3DItem> items =
            new System.Collections.Generic.List <Menu3DItem> ();
        for (int i = 0; i < Menu3D.Items.Length; i++) {
            if (!Menu3D.Items[i].Locked &&
                Menu3D.Items[i].SceneName != UserManager.CurrentUser.LastGameScene) {
                items.Add(Menu3D.Items[i]);
            }
        }

        if (items.Count > 0) {
            ret = items[Rand.Int(0, items.Count)].SceneName;
        }

        return ret;
    }

    private IEnumerator ChangeBuyBtnSign() {
        // Loops forever: shows the label for 3 s, blanks it for 0.65 s, then switches between the
        // unlock text and the whole-content text.
        string lastSign = mBtnStr;
        while (true) {
            yield return new WaitForSeconds(3);
            lastSign = mBtnStr;
            mBtnStr = string.Empty;
            yield return new WaitForSeconds(0.65f);
            if (lastSign == mUnlockStr) {
                mBtnStr = mWholeContentStr;
            }
            else {
                mBtnStr = mUnlockStr;
            }
        }
    }
}
