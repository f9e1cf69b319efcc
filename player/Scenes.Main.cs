using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hub ("main"): TheMainScene with one MainSceneSetting per checkpoint that SceneManager routes
/// to "main", the guide mouse, the disc of games (Menu3D) turned by the cog wheel, and the objects the
/// checkpoints switch on and off. Touchable objects stand in front of the camera at z = 0.
/// </summary>
public static partial class Scenes
{
	const string Greetings = LocalizationKeys.MainScene_Greetings;
	const string PuppyFound = LocalizationKeys.MainScene_AnotherPuppyFound;
	const string FindGames = LocalizationKeys.MainScene_FindGamesWithCogWheels;

	/// <summary>The full game's scenes on the disc, in story order.</summary>
	static readonly string[] sGameScenes =
	{
		SceneManager.GAME_NAVIGATION_VOICE, SceneManager.GAME_ROW_SELECT, SceneManager.GAME_PANORAMA_MISSING_TOPS,
		SceneManager.GAME_NAVIGATION_VOICE_2, SceneManager.GAME_ROW_ROTATE, SceneManager.GAME_PANORAMA_SHADOW,
		SceneManager.GAME_NAVIGATION_MAZE, SceneManager.GAME_PANORAMA_MEMORY, SceneManager.GAME_ROW_CONSTRUCT,
		SceneManager.GAME_NAVIGATION_MAZE_2, SceneManager.GAME_ROW_MISTAKE, SceneManager.GAME_HOOVER,
		// The extension games, reached only from the disc (Scenes.Extensions.cs).
		"planets_order", "planets_concept", "cards_pair", "cards_opposite", "shelf_same", "shelf_diff", "gallery_order"
	};

	/// <summary>The trial's games and its interlude, in the trial's order.</summary>
	static readonly string[] sTrialScenes =
	{
		SceneManager.GAME_PANORAMA_SHADOW, SceneManager.GAME_NAVIGATION_MAZE, SceneManager.GAME_ROW_CONSTRUCT,
		// The trial's interlude: nothing else in the trial leads to it.
		SceneManager.INTERLUDE_PARADE
	};

	static partial void RegisterMain()
	{
		Host.RegisterScene(SceneManager.MAIN, MainScene);
	}

	static void MainScene()
	{
		Begin();
		TheMainScene main = Add<TheMainScene>(Make("TheMainScene"));
		// Touching the guide mouse goes on.
		GuideMouse(new Vector3(-4f, 0f, 0f)).gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
		main.Menu3D = Disc();

		GameObject helen = Make("Helen");
		GameObject celebration = Make("Celebration");
		MainSceneSettingManager manager = Add<MainSceneSettingManager>(Make("MainSceneSettingManager"));
		manager.SceneScript = main;
		manager.DeactivateOnAwake = new[] { helen, celebration };
		GameObject[] none = new GameObject[0];
		List<MainSceneSetting> settings = new List<MainSceneSetting>
		{
			// Index 1 is the manager's default: the plain hub.
			Setting(PlaySceneType.MainTrial, new[] { Greetings, FindGames }, none),
			Setting(PlaySceneType.Main, new[] { Greetings, FindGames }, none),
			Setting(PlaySceneType.FreedHelen, new[] { Greetings, LocalizationKeys.MainScene_ExploreModelOfCity }, new[] { helen }),
			Setting(PlaySceneType.AllFoundCelebration, new[] { PuppyFound }, new[] { helen, celebration }),
			Setting(PlaySceneType.Farewell, new[] { PuppyFound, Greetings }, new[] { helen, celebration })
		};
		foreach (PlaySceneType type in new[] { PlaySceneType.PreRowSelect, PlaySceneType.PrePanoramaMissingTops, PlaySceneType.PrePainting,
			PlaySceneType.MainPreNavigationVoice_2, PlaySceneType.MainPreRowRotate, PlaySceneType.MainPrePanoramaShadow,
			PlaySceneType.MainPreNavigationMaze, PlaySceneType.MainPrePanoramaMemory, PlaySceneType.PreFetch,
			PlaySceneType.MainPreRowConstruct, PlaySceneType.MainPreNavigationMaze_2, PlaySceneType.MainPreRowMistake, PlaySceneType.MainPreHoover })
		{
			settings.Add(Setting(type, new[] { PuppyFound }, new[] { helen }));
		}
		manager.Settings = settings.ToArray();
	}

	static MainSceneSetting Setting(PlaySceneType pType, string[] pLines, GameObject[] pActivate)
	{
		MainSceneSetting s = Add<MainSceneSetting>(Make("Setting " + pType));
		s.PlaySceneType = pType;
		s.CharacterLinesKeys = pLines;
		s.ActivateObjects = pActivate;
		s.DeactivateObjects = new GameObject[0];
		return s;
	}


	/// <summary>The disc: eight places on a circle, place k at -90 - 45k degrees so that turning the
	/// disc by +45 degrees brings the next place to the green area below the centre. The cog wheel
	/// turns it; GearTooth is a second point on the wheel for a drag.</summary>
	static Menu3D Disc()
	{
		const float radius = 2.5f;
		GameObject disc = Make("Menu3D");
		disc.transform.position = new Vector3(1f, 0f, 0f);
		Menu3D menu = Add<Menu3D>(disc);
		menu.ItemPlaces = new Transform[8];
		for (int k = 0; k < menu.ItemPlaces.Length; k++)
		{
			float angle = (-90f - 45f * k) * Mathf.Deg2Rad;
			Transform place = Make("Place" + k, disc.transform).transform;
			place.localPosition = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * radius;
			menu.ItemPlaces[k] = place;
		}
		menu.ItemPool = Make("ItemPool").transform;
		menu.DigitPrefabs = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			string name = "Digit" + i;
			menu.DigitPrefabs[i] = Host.BuildAsset(() => new GameObject(name));
		}
		menu.Items = MenuItems("Item ", sGameScenes, menu.ItemPool);
		menu.TrialItems = MenuItems("TrialItem ", sTrialScenes, menu.ItemPool);

		GameObject green = Make("GreenArea");
		green.tag = "green";
		green.layer = TouchManager.LAYER_NOT_TOUCHABLE;
		green.transform.position = disc.transform.position + new Vector3(0f, -radius, 0f);
		BoxCollider area = green.AddComponent<BoxCollider>();
		area.isTrigger = true;
		area.size = new Vector3(0.8f, 0.8f, 1f);
		green.AddComponent<Rigidbody>().isKinematic = true;

		GameObject wheel = Make("MenuCogWheel");
		wheel.transform.position = new Vector3(5f, -3f, 0f);
		wheel.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
		MenuCogWheel cog = Add<MenuCogWheel>(wheel);
		cog.TransformToRotate = disc.transform;
		// A drag across the wheel (11 frames) turns the disc by one item.
		cog.RotationDelta = new Vector3(0f, 0f, 123f);
		cog.ArrowRenderer = wheel.AddComponent<MeshRenderer>();
		Make("GearTooth", wheel.transform).transform.localPosition = new Vector3(0f, 0.8f, 0f);
		return menu;
	}

	static Menu3DItem[] MenuItems(string pPrefix, string[] pScenes, Transform pPool)
	{
		Menu3DItem[] items = new Menu3DItem[pScenes.Length];
		for (int i = 0; i < pScenes.Length; i++)
		{
			GameObject go = Make(pPrefix + pScenes[i], pPool);
			go.AddComponent<BoxCollider>();
			Menu3DItem item = Add<Menu3DItem>(go);
			item.SceneName = pScenes[i];
			item.UnlockedVersion = Make("Unlocked", go.transform);
			item.LockedVersion = Make("Locked", go.transform);
			item.OneDigit = Make("OneDigit", go.transform).transform;
			item.TwoDigitFirst = Make("TwoDigitFirst", go.transform).transform;
			item.TwoDigitSecond = Make("TwoDigitSecond", go.transform).transform;
			item.mLocked = false;
			go.SetActive(false);
			items[i] = item;
		}
		return items;
	}
}
