/*
 * Runs a game made of several tasks, shown one at a time. The task list comes from
 * DeserializeTask. Start first appends a difficulty suffix to taskType and then calls the base
 * Start. Each OnTaskEnd either destroys the current task and creates the next one, or, after the
 * last task, unloads unused assets and moves to the next scene.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Row cards game class.
/// </summary>
[AddComponentMenu("Scripts/Games/Cards/Cards Game")]
public class CardsGame : Game<CardsGame>
{
	public GameObject[] ProtoConnections;
	
	protected bool mFinished;
	
	protected Task[] mTasks;
	
	protected int mIndexOfCurrent;
	
	public CardsGame()
	{
		
	}
	
	public Task CurrentTask {
		get {
			// An index past the end yields null. For example, with 3 tasks, index 3 returns null.
			if (mTasks.Length <= mIndexOfCurrent)
				return null;
			
			return mTasks[mIndexOfCurrent];
		}
	}
	
	public override SerializableGame DeserializeTask()
	{
		SerializableGame game = base.DeserializeTask();
		// The task list is replaced only when deserialization returned a game.
		if (game != null) {
			mTasks = game.Tasks;
		}
		
		return game;
	}
	

	protected override void Awake()
	{
		base.Awake();
		mGameType = global::GameType.CardsGame;
		App.CurrentGame = Singleton<CardsGame>.INSTANCE;
	}

	protected override void Start()
	{
		AdjustDifficulty();
		
		base.Start();
	}

	public override void OnTaskEnd()
	{
		// With 3 tasks at index 2, the check is 2 + 1 >= 3, so the game counts as finished.
		mFinished = mIndexOfCurrent + 1 >= mTasks.Length;
		if (mFinished) {
			Resources.UnloadUnusedAssets();	
			GoToNextScene();
		} 
		else {
			// The task is destroyed before the index moves, because CurrentTask reads the index.
			CurrentTask.Destroy();
			mIndexOfCurrent++;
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
		string subtaskType = SubtaskType.PairCardsSubtask.ToString();			
				
		if (taskType == TaskType.OppositeCardsTask.ToString())
			subtaskType = SubtaskType.OppositeCardsSubtask.ToString();
		
		// The level string is looked up under the subtask type name. Each call appends another
		// suffix to taskType.
		string levelDif = taskType + "_" + UserManager.CurrentUser.GetDifficultyLevelString(subtaskType);
		taskType = levelDif;
	}
}
