/*
 * PlayScene is the base for a scene controller. On Awake it marks the app as in-game, can hide the
 * extra GUI button and disable the fingerprint, and registers itself as SceneManager's current
 * play scene. OnDestroy restores what it changed. Navigation asks SceneManager for the scene
 * before or after this one's type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayScene<T> : Singleton<T>, IAudioObserver, IPlayScene where T : FirstScript
{
    public const string GO_TO_NEXT_SCENE_METHOD = "GoToNextScene";

    public PlaySceneType Type;

    public bool ShouldHideGUINavigation = false;
    public bool ShouldDisableFingerPrint = false;

    protected bool mExtraVisibleBackUp;

    protected override void Awake()
    {
        base.Awake();

        // Starts the play timer and locks the parental gate through the App.InGame setter.
        App.InGame = true;

        if (ShouldHideGUINavigation)
        {
            // The previous value is kept so OnDestroy can put it back.
            mExtraVisibleBackUp = GeneralGUI.ExtraVisible;
            GeneralGUI.ExtraVisible = false;
        }

        if (ShouldDisableFingerPrint)
        {
            // Waits until the end of the frame so the disable comes after the enabling done during
            // the frame, such as by App.InGame.
            StartCoroutine(DisableFingerPrint());
        }
        
        SceneManager.ThePlayScene = this;
    }

    protected virtual void Start()
    {
        Init();
    }

    protected virtual void Init()
    {
        if (GeneralGUI.INSTANCE != null)
        {
            GeneralGUI.INSTANCE.OnLoadedScene();
            GeneralGUI.INSTANCE.CheckResolutionChange();
        }
    }

    IEnumerator DisableFingerPrint()
    {
        yield return new WaitForEndOfFrame();
        FingerPrint.INSTANCE.enabled = false;
    }

    public virtual void GoToPrevScene()
    {
        SceneManager.RequestToLoad(SceneManager.PrevSceneType(Type));
    }

    public virtual void GoToNextScene()
    {
        SceneManager.RequestToLoad(SceneManager.NextSceneType(Type));        
    }

    /// <summary>
    /// The story index is the numeric value of the scene type.
    /// </summary>
    public virtual int GetStoryIndex()
    {
        return (int)Type;
    }
    /// <summary>
    /// Shares its name with object.GetType and hides it here, returning the scene type.
    /// </summary>
    public virtual PlaySceneType GetType()
    {
        return Type;
    }

    /// <summary>
    /// Empty hooks that subclasses override to react to audio they queued.
    /// </summary>
    public virtual void NotifyOnAudioPlay(AudioBox pAudioBox)
    {

    }
    public virtual void NotifyOnAudioFinish(AudioBox pAudioBox)
    {

    }
    
    public void OnDestroy()
    {
        // Releases the singleton slot before restoring the GUI and fingerprint state.
        base.OnDestroy();

        if (ShouldHideGUINavigation)
        {
            GeneralGUI.ExtraVisible = mExtraVisibleBackUp;
        }

        if (ShouldDisableFingerPrint && FingerPrint.INSTANCE != null)
        {
            FingerPrint.INSTANCE.enabled = true;
        }
    }
}
