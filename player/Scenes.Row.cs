using UnityEngine;

/// <summary>
/// The four Row games (row_select, row_rotate, row_construct, row_mistake) and the prefabs their task
/// data names: row layouts (a Layout with its proxies) and buildings (a GameModel with levels).
/// </summary>
public static partial class Scenes
{
	const float RowSpacing = 1.5f;
	static readonly int[] sRowLengths = { 4, 6, 8 };
	const int BuildingTypes = 3;

	static partial void RegisterRow()
	{
		Host.RegisterScene(SceneManager.GAME_ROW_SELECT, () => RowScene(PlaySceneType.RowSelect, "SelectRowTask"));
		Host.RegisterScene(SceneManager.GAME_ROW_ROTATE, () => RowScene(PlaySceneType.RowRotate, "RotateRowTask"));
		Host.RegisterScene(SceneManager.GAME_ROW_CONSTRUCT, () => RowScene(PlaySceneType.RowConstruct, "ConstructTask"));
		Host.RegisterScene(SceneManager.GAME_ROW_MISTAKE, () => RowScene(PlaySceneType.RowMistake, "MistakeRowTask"));
		foreach (int n in sRowLengths)
		{
			int length = n;
			Host.RegisterPrefab("row/layout/objectsInRow_" + n, () => RowLayout(length, RowSpacing, true, false));
		}
		for (int k = 0; k < BuildingTypes; k++)
		{
			int type = k;
			Host.RegisterPrefab("row/buildings/house_" + k, () => Building(type));
		}
	}

	/// <summary>The row on top, the options or parts below, the mouse, the bell, the solution arrow
	/// and, for rotate, the crane; RowGame with its inspector taskType.</summary>
	static void RowScene(PlaySceneType pType, string pTaskType)
	{
		Begin();
		// Far back, so a part held nearer the camera still lies in front of where it is dropped.
		sRoot.transform.FindChild("Main Camera").position = new Vector3(0f, 0f, -100f);

		GameObject arrow = Make("SolutionArrow");
		arrow.SetActive(false);
		Make("ArrowsOption").AddComponent<Animator>();
		Make("QuestionMarkPositioner");
		Mouth();
		Add<Bell>(Make("Bell"));
		if (pType == PlaySceneType.RowRotate)
		{
			Crane();
		}

		RowGame game = Add<RowGame>(Make("RowGame"));
		game.Type = pType;
		game.taskType = pTaskType;
		RowSpots(new Vector3(0f, 1.5f, 0f), new Vector3(0f, -2.5f, 0f), new Vector3(5f, -2.5f, -1f),
			out game.topRowSpot, out game.bottomRowSpot, out game.optionArea);
		game.SolutionArrow = arrow;
	}

	/// <summary>The spots of a row or panorama game, at these places: the top row's, the bottom row's
	/// and the option area.</summary>
	static void RowSpots(Vector3 pTop, Vector3 pBottom, Vector3 pOptions, out Transform pTopSpot, out Transform pBottomSpot, out GameObject pOptionArea)
	{
		pTopSpot = Make("topRowSpot", null, pTop).transform;
		pBottomSpot = Make("bottomRowSpot", null, pBottom).transform;
		pOptionArea = Make("optionArea", null, pOptions);
	}

	/// <summary>The crane above the row: its holder, the touchable cage with the load spot, and the
	/// corners of the play area. Putting the cage down plays a state whose event is CageLanded.</summary>
	static void Crane()
	{
		GameObject crane = Make("Crane");
		crane.transform.position = new Vector3(0f, 5f, 0f);
		Crane c = Add<Crane>(crane);
		c.Animator = crane.AddComponent<Animator>();
		c.Animator.AddTransition("PutCageToGround", "CageToGround");
		c.Animator.AddTransition("Idle", "Idle");
		c.Animator.AddStateEvent("CageToGround", "CageLanded");
		c.CageHolder = Make("CageHolder", crane.transform).transform;
		c.CageHolder.localPosition = Vector3.zero;
		GameObject cage = Make("CraneCage", c.CageHolder);
		cage.transform.localPosition = Vector3.zero;
		BoxCollider box = cage.AddComponent<BoxCollider>();
		box.size = new Vector3(2f, 3f, 2f);
		c.Cage = Add<CraneCage>(cage);
		c.Cage.CageTrans = cage.transform;
		c.Cage.LoadSpot = Make("LoadSpot", cage.transform).transform;
		c.Cage.LoadSpot.localPosition = new Vector3(0f, -1f, 0f);
		c.Cage.SmallLoadGraphics = Make("SmallLoadGraphics", cage.transform);
		c.Cage.BigLoadGraphics = Make("BigLoadGraphics", cage.transform);
		c.BottomLeftCorner = Make("BottomLeftCorner").transform;
		c.BottomLeftCorner.position = new Vector3(-7f, -4f, 0f);
		c.TopRightCorner = Make("TopRightCorner").transform;
		c.TopRightCorner.position = new Vector3(7f, 4f, 0f);
	}

	/// <summary>A layout of pCount proxies in a row, pSpacing apart and centred on its origin (Resources.Load
	/// names it after its path). With pContexts it has an instance context per proxy: empty, or with
	/// pPlatforms the platform its model stands on (the memory game's drop spots), wider than the model.</summary>
	static GameObject RowLayout(int pCount, float pSpacing, bool pContexts, bool pPlatforms)
	{
		GameObject go = new GameObject("layout");
		Layout layout = go.AddComponent<Layout>();
		layout.proxies = new GameObject[pCount];
		layout.instanceContext = new GameObject[pContexts ? pCount : 0];
		for (int i = 0; i < pCount; i++)
		{
			GameObject proxy = new GameObject("proxy_" + i);
			proxy.transform.parent = go.transform;
			proxy.transform.localPosition = new Vector3((i - (pCount - 1) / 2f) * pSpacing, 0f, 0f);
			layout.proxies[i] = proxy;
			if (!pPlatforms)
			{
				continue;
			}
			GameObject platform = new GameObject("platform_" + i);
			platform.transform.parent = go.transform;
			platform.transform.localPosition = proxy.transform.localPosition;
			platform.transform.localScale = new Vector3(1.8f, 1f, 1f);
			platform.AddComponent<MeshRenderer>();
			platform.AddComponent<BoxCollider>();
			layout.instanceContext[i] = platform;
		}
		return go;
	}

	/// <summary>A building of two levels (ground_K, roof_K), each with its collider, under a collider
	/// around the whole.</summary>
	static GameObject Building(int pType)
	{
		GameObject root = new GameObject("house_" + pType);
		BoxCollider box = root.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		GameModel model = root.AddComponent<GameModel>();
		string[] names = { "ground_" + pType, "roof_" + pType };
		model.levels = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject level = new GameObject(names[i]);
			level.transform.parent = root.transform;
			level.transform.localPosition = new Vector3(0f, 0.5f + i, 0f);
			level.AddComponent<BoxCollider>();
			model.levels[i] = level.transform;
		}
		return root;
	}
}
