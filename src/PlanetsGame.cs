using UnityEngine;

/// <summary>
/// Planets game.
/// </summary>
[AddComponentMenu("Scripts/Games/Planets/Planets Game")]
public class PlanetsGame : Game<PlanetsGame>
{
    #region Properties
    public FirstTouchDetector FirstTouchDetector;

    /// <summary>
    /// Ellipsa.
    /// </summary>
    public Ellipse Ellipse;
    /// <summary>
    /// Materijali.
    /// </summary>
    [HideInInspector]
    public MaterialHolder MaterialHolder;

    #endregion
    #region Fields

    /// <summary>
    /// Da li je sve gotovo.
    /// </summary>
    protected bool mFinished;

    /// <summary>
    /// Trenutni set zadataka kojeg rešavamo.
    /// </summary>
    protected Task[] mTasks;

    /// <summary>
    /// Index u nizu zadataka.
    /// </summary>
    protected int mIndexOfCurrent = 0;

    #endregion

    public Task CurrentTask
    {
        get
        {
            // Past the last task, null is returned, so callers such as OnSpaceMove must not run
            // after the final task ends.
            if (mTasks.Length <= mIndexOfCurrent)
            {
                return null;
            }
            return mTasks[mIndexOfCurrent];
        }
    }

    /// <summary>
    /// Deserilizacija igre.
    /// </summary>
    /// <returns>Deserijalizovana igra.</returns>
    public override SerializableGame DeserializeTask()
    {
        SerializableGame serializableGame = base.DeserializeTask();
        if (serializableGame != null)
        {
            mTasks = serializableGame.Tasks;
        }
        return serializableGame;
    }

    /// <summary>
    /// Awake.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        FirstTouchDetector.mDecidor = gameObject;
        mGameType = GameType.PlanetsGame;
        App.CurrentGame = INSTANCE;
        MaterialHolder = Singleton<MaterialHolder>.INSTANCE;
    }
    
    /// <summary>
    /// Start
    /// </summary>
    protected override void Start()
    {
        // Must run before base.Start so that the task type includes the user's difficulty suffix
        // when tasks are loaded.
        AdjustDifficulty();
        base.Start();
    }


    /// <summary>
    /// Kada završi sa premetanjem.
    /// </summary>
    public void OnSpaceMove()
    {
        if (CurrentTask.IsFinished)
        {
            CurrentTask.End();
        }
        else
        {
            CurrentTask.NextSubtask();
        }
    }

    /// <summary>
    /// Kada je zadatak gotov.
    /// </summary>
    public virtual void OnTaskEnd()
    {
        CurrentTask.Destroy();
        mIndexOfCurrent++;
        // A new task is created only while tasks remain; after the last one, unused assets are
        // freed and the next scene loads once the finish sound has played.
        mFinished = (mIndexOfCurrent >= mTasks.Length);
        if (mFinished)
        {
            Resources.UnloadUnusedAssets();
            Invoke(GO_TO_NEXT_SCENE_METHOD, PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishSound);
        }
        else
        {
            CreateTask();
        }
    }

    /// <summary>
    /// Create new task.
    /// </summary>
    public override void CreateTask()
    {
        // The base CreateTask works on mTask, so it is set to the current task first.
        mTask = CurrentTask;
        base.CreateTask();
    }

    /// <summary>
    /// Kada je dodirnuto mesto gde odabiramo prvi zadatak.
    /// </summary>
    public void OnFirstTouch()
    {
        if (CurrentTask != null && CurrentTask.CurrentSubtask != null)
        {
            CurrentTask.CurrentSubtask.Invoke("FirstTouch", 0);
        }
    }

    private void AdjustDifficulty()
    {
        string newTaskType = taskType + "_" + UserManager.CurrentUser.GetDifficultyLevelString(taskType);
        taskType = newTaskType;
    }
}
