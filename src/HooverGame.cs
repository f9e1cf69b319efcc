/*
 * Steps through the deserialized task array. Each ended task is destroyed and the next one is
 * created, and after the last task the scene moves on. Difficulty sets taskType before the base
 * Start runs.
 */
using Debug = UnityEngine.Debug;
using System.Xml.Serialization;

using UnityEngine;

[AddComponentMenu("Scripts/Games/Hoover/Hoover Game")]
public class HooverGame : Game<HooverGame> {

	public Task CurrentTask {
		get {
			// Null once the index passes the last task, for example 3 tasks and index 3.
			if(mTasks.Length <= mIndexOfCurrent)
				return null;
			return mTasks[mIndexOfCurrent]; 
		}		
	}

	public GameObject RefHooverableObject;
	public GameObject SolutionArrow;
	protected bool mFinished;
	protected Task[] mTasks;
	protected int mIndexOfCurrent;
	
	public override SerializableGame DeserializeTask()
	{		
		SerializableGame task = base.DeserializeTask ();
		if(task != null)
			mTasks = task.Tasks;		
		
		return task;
	}
	
	protected override void Awake()
	{
		base.Awake();
		mGameType = GameType.HooverGame;
		App.CurrentGame = Singleton<HooverGame>.INSTANCE;
	}
	
	protected override void Start()
	{
		AdjustDifficulty();
		base.Start();
	}	
	
	public override void OnTaskEnd(){	
		// With 3 tasks, index 2 ends the game because 2 + 1 >= 3; unused assets are released
		// before leaving the scene.
		mFinished = mIndexOfCurrent + 1 >= mTasks.Length;
		if(mFinished){			
			Resources.UnloadUnusedAssets ();
			GoToNextScene();
		}
		else{
			CurrentTask.Destroy();
			mIndexOfCurrent++;
			CreateTask();
		}
	}
	
	public override void CreateTask(){		
		mTask = CurrentTask;		
		base.CreateTask();
	}
	
	private void AdjustDifficulty(){
		taskType = "PreposHooverTask_" + UserManager.CurrentUser.GetDifficultyLevelString (SubtaskType.PreposHooverSubtask.ToString ());
	}
}
