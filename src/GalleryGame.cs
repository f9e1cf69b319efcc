/*
 * Runs the gallery game as a sequence of tasks read from serialized game data, creating each in
 * turn and moving to the next scene after the last one ends. Start picks the task type from the
 * current user's difficulty before the base Start runs, and Awake registers this instance as the
 * current game.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Games/Gallery/Gallery Game")]
public class GalleryGame : Game<GalleryGame>
{
    public Material[] CanvasMats;

    public Task CurrentTask
    {
        get 
        { 
            // Returns null once the index is past the last task.
            if(mTasks.Length <= mIndexOfCurrent)
                return null;

            return mTasks[mIndexOfCurrent]; 
        }
    }

    protected bool mFinished;
    protected Task[] mTasks;
    protected int mIndexOfCurrent;

    public override SerializableGame DeserializeTask()
    {
        SerializableGame tmp = base.DeserializeTask();
        if (tmp != null)
            mTasks = tmp.Tasks;
        return tmp;
    }

    protected override void Awake()
    {
        base.Awake();
        mGameType = GameType.GalleryGame;
        App.CurrentGame = GalleryGame.INSTANCE;
    }

    protected override void Start()
    {
        AdjustDifficulty();
        base.Start();
    }

    public override void OnTaskEnd()
    {
        // With 3 tasks, ending index 2 gives 3 >= 3, so the game finishes.
        mFinished = (mIndexOfCurrent + 1) >= mTasks.Length;
        if (mFinished)
        {
            Resources.UnloadUnusedAssets();
            GoToNextScene();
        }
        else
        {
            CurrentTask.Destroy();
            ++mIndexOfCurrent;
            CreateTask();
        }
    }

    public override void CreateTask()
    {
        mTask = CurrentTask;
        base.CreateTask();
    }

    private void AdjustDifficulty()
    {
        // Builds "OrderGalleryTask_" followed by the user's difficulty string for order-gallery
        // subtasks.
        string taskName = "OrderGalleryTask" + '_' + UserManager.CurrentUser.GetDifficultyLevelString(SubtaskType.OrderGallerySubtask.ToString());

        taskType = taskName;
    }
}
