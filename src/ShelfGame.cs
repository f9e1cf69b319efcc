/*
 * Runs the shelf game's tasks in order. Deserialisation supplies the task array, and CreateTask
 * starts the task at the current index. Each task end either destroys that task and starts the
 * next one or, after the last, unloads unused assets and moves to the next scene.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Games/Shelf/Shelf Game")]
public class ShelfGame : Game<ShelfGame>
{
    public const string SHELF_SERIALIZE_PATH = "spatialOrientation/gameSetting/Shelf/";

    public Shader mOutlineForOrthoCamera;
    public MaterialHolder mMaterialHolder;

    protected bool mFinished = false;
    protected Task[] mTasks;
    protected int mIndexOfCurrent = 0;

    public GameObject SolutionArrow;
    
    public Task CurrentTask
    {
        // This returns null once the index is past the end of the array.
        get { if (mTasks.Length <= mIndexOfCurrent) return null;  return mTasks[mIndexOfCurrent];}
    }

    public override SerializableGame DeserializeTask()
    {
        SerializableGame sg = base.DeserializeTask();

        if (sg != null)
            mTasks = sg.Tasks;

        return sg;
    }

    protected override void Awake()
    {
        base.Awake();
        mGameType = GameType.ShelfGame;
        App.CurrentGame = Singleton<ShelfGame>.INSTANCE;
    }
    
    public override void OnTaskEnd()
    {
        // With three tasks, ending index 2 gives 3 >= 3, so the game finishes.
        mFinished = mIndexOfCurrent + 1 >= mTasks.Length;

        if (mFinished)
        {
            Resources.UnloadUnusedAssets();
            GoToNextScene();
        }
        else
        {
            CurrentTask.Destroy();
            mIndexOfCurrent++;
            CreateTask();
        }
    }

    public override void CreateTask()
    {
        // mTask must point at the current task before the base creates it.
        mTask = CurrentTask;
        base.CreateTask();
    }


}
