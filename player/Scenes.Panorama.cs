using UnityEngine;

/// <summary>
/// The Panorama games (missing tops, shadow, memory) and Hoover: their scenes and the prefabs their
/// XML names (layouts and models, with blank art).
/// </summary>
public static partial class Scenes
{
	static partial void RegisterPanorama()
	{
		Host.RegisterScene("panorama_missingTops", () => Panorama("MissingTopsTask", PlaySceneType.PanoramaMissingTops));
		Host.RegisterScene("panorama_shadow", () => Panorama("ShadowTask", PlaySceneType.PanoramaShadow));
		Host.RegisterScene("panorama_memory", () => Panorama("MemoryPanoramaTask", PlaySceneType.PanoramaMemory));
		Host.RegisterPrefab("panorama/layout/objectsInRow_4", () => RowLayout(4, 2f, false, false));
		Host.RegisterPrefab("panorama/layout/platformsInRow_4", () => RowLayout(4, 2f, true, true));
		Host.RegisterScene("hoover", Hoover);
		Host.RegisterPrefab("hoover/context/room_0/context_0", () => new GameObject("context_0"));
		Host.RegisterPrefab("hoover/context/room_0/Under/spotLayout_0", () => SpotLayout("HooverGame_Under_Table", "HooverGame_On_Table", -1.5f));
		Host.RegisterPrefab("hoover/context/room_0/On/spotLayout_0", () => SpotLayout("HooverGame_On_Chair", "HooverGame_Under_Chair", 1.5f));
		Host.RegisterPrefab("hoover/objects/apple", () => HooverableObject("apple", "Apple"));
		Host.RegisterPrefab("hoover/objects/pear", () => HooverableObject("pear", "Pear"));
		for (int i = 0; i < 3; i++)
		{
			string name = "house_" + i;
			Host.RegisterPrefab("panorama/models/" + name, () => House(name));
		}
	}

	#region Panorama
	static void Panorama(string pTaskType, PlaySceneType pType)
	{
		Begin();
		PanoramaGame game = Add<PanoramaGame>(Make("PanoramaGame"));
		game.taskType = pTaskType;
		game.Type = pType;
		game.replacementShader = null;
		RowSpots(new Vector3(0f, 1.5f, 1f), new Vector3(0f, -1.5f, 0f), new Vector3(0f, -3.5f, 0f),
			out game.topRowSpot, out game.bottomRowSpot, out game.optionArea);
		// The option area lies behind the options and is not hit by their rays (layer Ignore Raycast).
		game.optionArea.layer = 2;
		game.optionArea.transform.localScale = new Vector3(12f, 3f, 0.1f);
		game.optionArea.AddComponent<MeshRenderer>();
		game.optionArea.AddComponent<BoxCollider>();
		Add<Bell>(Make("Bell"));
		Mouth();
		if (pType == PlaySceneType.PanoramaMemory)
		{
			MemoryDesk(game);
		}
	}

	/// <summary>The memory game's FlipDesk (tagged "green") at the top row, the panorama (tagged "0")
	/// at the bottom row, the SolutionChariot off to the side, and the pool of copies.</summary>
	static void MemoryDesk(PanoramaGame pGame)
	{
		GameObject desk = Make("FlipDesk");
		desk.tag = "green";
		desk.transform.position = pGame.topRowSpot.position;
		Add<FlipDesk>(desk).RotationStep = 180f;
		GameObject panorama = Make("Panorama");
		panorama.tag = "0";
		panorama.transform.position = pGame.bottomRowSpot.position;
		GameObject chariot = Make("SolutionChariot");
		chariot.transform.position = new Vector3(20f, 0f, 5f);
		SolutionChariot solution = Add<SolutionChariot>(chariot);
		solution.LayoutSpot = Make("LayoutSpot", chariot.transform).transform;
		solution.LayoutSpot.localPosition = Vector3.zero;
		solution.Animator = chariot.AddComponent<Animator>();
		Add<GOPool>(Make("GOPool"));
	}

	/// <summary>A building: a GameModel with a box collider and renderer, and its top as the last level.</summary>
	static GameObject House(string pName)
	{
		GameObject go = new GameObject(pName);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		GameModel model = go.AddComponent<GameModel>();
		GameObject top = new GameObject("top_" + pName);
		top.transform.parent = go.transform;
		top.transform.localPosition = new Vector3(0f, 0.75f, 0f);
		top.transform.localScale = new Vector3(1f, 0.5f, 1f);
		top.AddComponent<MeshRenderer>();
		// A deep collider: a top held nearer the camera still meets its model's trigger.
		top.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 3f);
		model.levels = new[] { top.transform };
		return go;
	}
	#endregion

	#region Hoover
	static void Hoover()
	{
		Begin();
		HooverGame game = Add<HooverGame>(Make("HooverGame"));
		game.Type = PlaySceneType.Hoover;
		game.RefHooverableObject = Make("RefHooverableObject");
		game.RefHooverableObject.AddComponent<MeshRenderer>();
		game.SolutionArrow = Make("SolutionArrow");
		game.SolutionArrow.SetActive(false);
		Make("cameraFocus");
		// The hoover: it drives in at a corner (its event switches it on) and out (its event stops it).
		GameObject hoover = Make("Hoover");
		Animator animator = hoover.AddComponent<Animator>();
		foreach (string corner in new[] { "TL", "TR", "BL", "BR" })
		{
			animator.AddTransition(corner, corner);
			animator.AddStateEvent(corner, "SwitchHooverOn");
		}
		animator.AddTransition("out", "out");
		animator.AddStateEvent("out", "TopLeftFinish");
		GameObject spot = Make("SuckingSpot", hoover.transform);
		spot.tag = "SuckingSpot";
		spot.transform.position = new Vector3(0f, -4f, 0f);
		spot.AddComponent<BoxCollider>().isTrigger = true;
		Add<HooverAnimationStateMachine>(hoover).mSuckingSpot = spot;
		Mouth();
	}

	/// <summary>A spot layout: the right spot and one wrong spot, each named for the clip that says
	/// where it is, at this height (each layout's objects apart from the others').</summary>
	static GameObject SpotLayout(string pRight, string pWrong, float pY)
	{
		GameObject go = new GameObject("spotLayout");
		string[] names = { pRight, pWrong };
		for (int i = 0; i < 2; i++)
		{
			GameObject spot = new GameObject(i == 0 ? "rightSpot" : "wrongSpot");
			spot.tag = i == 0 ? HooverSubtask.HOOVER_RIGHT_SPOT_TAG : HooverSubtask.HOOVER_WRONG_SPOT_TAG;
			spot.transform.parent = go.transform;
			spot.transform.localPosition = new Vector3(i == 0 ? -2f : 2f, pY, 0f);
			spot.AddComponent<HooverSpot>().mNameOfLocation = names[i];
		}
		return go;
	}

	/// <summary>An object to hoover: box collider, renderer and the name of its kind.</summary>
	static GameObject HooverableObject(string pName, string pType)
	{
		GameObject go = new GameObject(pName);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<GOAppellation>().TypeOfObject = pType;
		return go;
	}
	#endregion
}
