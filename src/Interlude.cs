/*
 * Base for interlude scenes. Start marks the game as running and stores this scene as the user's
 * last one. The first bell ring ends the scene, either after 1.5 seconds or, when the scene has
 * run longer than TimeForRecognition, through the overridable RecognizeWhatWasDone. Outside the
 * storyline, both scene moves load the user's reached play scene.
 */
using UnityEngine;

/// <summary>
/// Interlude.
/// </summary>
public class Interlude<T> : PlayScene<T> where T : FirstScript
{
    public Bell Bell;
    public float TimeForRecognition = 2*60f;

    protected float mStartTime;

    protected bool mWishToFinish;

	protected override void Start ()
	{
		base.Start();
        UserManager.CurrentUser.LastGameScene = Application.loadedLevelName;
        mWishToFinish = false;
        TouchManager.AllowedToTouch = true;
        App.InGame = true;
        // Subscribed each Start and never removed.
        Bell.OnRang += OnBellRang;
        mStartTime = Time.time;
	}
	
    /// <summary>
    /// Ons the bell rang.
    /// </summary>
    public virtual void OnBellRang()
    {
        // Once finishing has begun, later rings are ignored.
        if (!mWishToFinish)
        {
            mWishToFinish = true;
            if (Time.time - mStartTime > TimeForRecognition)
                RecognizeWhatWasDone();
            else
                Invoke(GO_TO_NEXT_SCENE_METHOD, 1.5f);
        }
    }

    protected virtual void RecognizeWhatWasDone()
    {
        Invoke(GO_TO_NEXT_SCENE_METHOD, 1.5f);
    }
    /// <summary>
    /// Goes to prev scene.
    /// </summary>
    public override void GoToPrevScene()
    {
        if (SceneManager.IsStorylineRun)
            base.GoToPrevScene();
        else
            SceneManager.RequestToLoad(UserManager.CurrentUser.ReachedPlayScene);
    }
	
	/// <summary>
	/// Goes to next scene.
	/// </summary>
	public override void GoToNextScene()
    {
        if (SceneManager.IsStorylineRun)
            base.GoToNextScene();
        else
            SceneManager.RequestToLoad(UserManager.CurrentUser.ReachedPlayScene);
	}
}
