/*
 * Runs a play scene whose task is loaded from XML at Start. DeserializeTask takes the first task
 * of the game setting, CreateTask hosts it on a new object through a FirstScriptProxy, and
 * OnTaskEnd destroys it and schedules the next scene. Outside the storyline, both navigation
 * directions lead back to the user's reached play scene.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Games/Game")]
public class Game<T> : PlayScene<T>, IGame where T : FirstScript
{
	//for loading from file
	public const string GAME_SERIALIZE_PATH = "spatialOrientation/gameSetting/";
	public const string LINEAR_RUN = "story/";
	public const string NONLINEAR_RUN = "extra/";
	public string taskType = "none";

	public bool IsStory;

	public FirstScript This
	{
		get { return this; }
	}
	

	protected GameType mGameType;

	public GameType GameType
	{
		get { return mGameType; }
	}

	protected Task mTask;
	public Task Task
	{
		get { return mTask; }
	}

	protected override void Awake()
	{
		base.Awake();
		App.InGame = true;
	}

	protected override void Start()
	{
		base.Start();
		// Deserializing must come first because CreateTask reads Task.
		DeserializeTask();
		CreateTask();
		UserManager.CurrentUser.LastGameScene = Application.loadedLevelName;
	}

	public virtual void CreateTask()
	{
		GameObject obj = new GameObject("Task " + Task.TaskType.ToString());
		FirstScriptProxy proxy = obj.AddComponent<FirstScriptProxy>();
		proxy.Executive = Task;
		// Links both ways: the proxy forwards Unity calls to the task, and the task keeps its
		// proxy.
		Task.Proxy = proxy;
	}

	public virtual void OnTaskEnd()
	{
		Task.Destroy();

		Resources.UnloadUnusedAssets();
		Invoke(GO_TO_NEXT_SCENE_METHOD, PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishSound);
	}

	public void SaveResults()
	{
	}

	public virtual SerializableGame DeserializeTask()
	{
		// With taskType left at none, this reads GameType/none.xml under the data path, then falls
		// back to the Resources asset gameSetting/GameType/none.
		string fileName = GameType + "/" + taskType;
		Console.Log("deser: " + fileName, true);
		SerializableGame serializableGame = SerializableGame.DeserializeThroughText(DataManager.GetPathFor(GAME_SERIALIZE_PATH) + fileName + ".xml");
		if(serializableGame == null)
		{
			TextAsset serialized = Resources.Load("gameSetting/" + fileName) as TextAsset;
			// A missing resource leaves serialized null, and reading its text throws.
			serializableGame = SerializableGame.DeserializeFromText(serialized.text);
		}
		
		mTask = serializableGame.Tasks[0];
		return serializableGame;
	}

	public override void GoToPrevScene()
	{
		if (SceneManager.IsStorylineRun)
		{
			base.GoToPrevScene();
		}
		else
		{
			SceneManager.RequestToLoad(UserManager.CurrentUser.ReachedPlayScene);
		}
	}

	public override void GoToNextScene()
	{
		// IsStory keeps story order for this scene even outside a storyline run.
		if (IsStory || SceneManager.IsStorylineRun)
		{
			base.GoToNextScene();
		}
		else
		{
			SceneManager.RequestToLoad(UserManager.CurrentUser.ReachedPlayScene);
		}
	}
}
