using UnityEngine;

/// <summary>
/// The navigation games: navigation_voice, navigation_voice_2, howToNavigate, navigation_maze,
/// navigation_maze_2, and the playfield prefabs their settings name.
/// </summary>
public static partial class Scenes
{
	// Playfields, one string a row from z = 0 up, one character a tile from x = 0:
	// '.' street, 'H' house, 'B' bridge, 'W' wall, 'F' possible finish.
	static readonly string[] sTown = {
		"...B...",
		".H.H.H.",
		".......",
		".H.H.H.",
		".......",
		".F.H.F.",
		"......." };

	static readonly string[] sMaze = {
		"..W....",
		".WW.WW.",
		"......W",
		"WWW.W..",
		"....W.W",
		".WW...W",
		"...W.F." };

	static partial void RegisterNavigation()
	{
		Host.RegisterPrefab("Navigation/Town", () => Playfield("Town", sTown));
		Host.RegisterPrefab("Navigation/Maze", () => Playfield("Maze", sMaze));
		Host.RegisterScene(SceneManager.GAME_NAVIGATION_VOICE, () => Navigation("VoiceNavigationTask", PlaySceneType.NavigationVoice, false));
		Host.RegisterScene(SceneManager.GAME_NAVIGATION_VOICE_2, () => Navigation("VoiceNavigationTask_2", PlaySceneType.NavigationVoice_2, false));
		Host.RegisterScene(SceneManager.STORY_HOW_TO_NAVIGATION, () => Navigation("VoiceNavigationTaskHowTo", PlaySceneType.HowToNavigate, true));
		Host.RegisterScene(SceneManager.GAME_NAVIGATION_MAZE, () => Navigation("MazeNavigationTask", PlaySceneType.NavigationMaze, false));
		Host.RegisterScene(SceneManager.GAME_NAVIGATION_MAZE_2, () => Navigation("MazeNavigationTask_2", PlaySceneType.NavigationMaze_2, false));
	}

	/// <summary>The game, the puppy, the follow camera, the minimap with its arrow, the mouth that
	/// talks, the materials, and for the how-to its playfield.</summary>
	static void Navigation(string pTaskType, PlaySceneType pType, bool pFieldInScene)
	{
		Begin();
		Camera main = sRoot.transform.GetComponentInChildren<Camera>();
		NavigationFollowCamera follow = Add<NavigationFollowCamera>(main.gameObject);

		GameObject avatarGo = Make("Puppy");
		NavigationAvatar avatar = Add<NavigationAvatar>(avatarGo);
		avatar.AvatarModelParent = avatarGo.transform;
		GameObject model = Make("PuppyModel", avatarGo.transform);
		model.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		Puppy puppy = Add<Puppy>(model);
		puppy.Animator = model.AddComponent<Animator>();
		puppy.ASource = model.AddComponent<AudioSource>();
		puppy.Barking = new AudioClip[0];
		avatar.Puppy = puppy;

		Mouth();
		Add<MaterialHolder>(Make("MaterialHolder"));

		// The minimap hangs above the field and keeps its height; its camera looks down on it.
		GameObject minimap = Make("NavigationMinimap", null, new Vector3(0f, 10f, 0f));
		NavigationMinimap map = Add<NavigationMinimap>(minimap);
		map.MainCamera = main;
		map.MinimapCamera = Make("MinimapCamera", minimap.transform, Vector3.zero).AddComponent<Camera>();
		map.MinimapCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		map.SubViewport = new Rect(0.7f, 0.7f, 0.25f, 0.25f);
		GameObject arrowGo = Make("MinimapArrow", minimap.transform);
		map.Arrow = Add<MinimapArrow>(arrowGo);
		map.Arrow.MinimapCamera = map.MinimapCamera;
		// Halfway down: the square of the minimap's edge, and through it a flat catcher across the
		// view, on the layer that touches leave out.
		map.Arrow.ArrowBounds = MinimapCollider("ArrowBounds", minimap.transform, new Vector3(3f, 1f, 3f)).transform;
		map.Arrow.RayCatcher = MinimapCollider("RayCatcher", minimap.transform, new Vector3(100f, 0f, 100f));
		map.Arrow.Arrow3D = Make("Arrow3D", arrowGo.transform);

		if (pFieldInScene)
		{
			Playfield("Town", sTown).transform.parent = sRoot.transform;
		}

		NavigationGame game = Add<NavigationGame>(Make("NavigationGame"));
		game.taskType = pTaskType;
		game.Type = pType;
		game.IsStory = pFieldInScene;
		// Outside the field, so the subtask's PreferredStart or a far tile is the start.
		game.start = new Vector2(-1f, -1f);
		game.Loading = Make("Loading");
		game.Loading.SetActive(false);
		game.Avatar = avatar;
		game.cameraMover = follow;
	}

	static GameObject MinimapCollider(string pName, Transform pMinimap, Vector3 pSize)
	{
		GameObject go = Make(pName, pMinimap, new Vector3(0f, -5f, 0f));
		go.layer = TouchManager.LAYER_NOT_TOUCHABLE;
		go.AddComponent<BoxCollider>().size = pSize;
		return go;
	}

	/// <summary>A square grid of Atoms on whole-number coordinates with a collider over the whole
	/// field; houses, walls, bridges and possible finishes are GameModels on their tiles, and each
	/// tile has a blank street placeholder "Cell_x_z".</summary>
	static GameObject Playfield(string pName, string[] pRows)
	{
		int edge = pRows.Length;
		GameObject root = new GameObject(pName);
		BoxCollider ground = root.AddComponent<BoxCollider>();
		ground.center = new Vector3((edge - 1) / 2f, -0.05f, (edge - 1) / 2f);
		ground.size = new Vector3(edge, 0.1f, edge);
		PlayField field = root.AddComponent<PlayField>();
		field.Name = pName;
		root.AddComponent<OptionHighlighting>();
		field.AtomsFlat = new Atom[edge * edge];
		for (int x = 0; x < edge; x++)
		{
			for (int z = 0; z < edge; z++)
			{
				Atom atom = new Atom();
				atom.position = new FieldPosition(x, z);
				field.AtomsFlat[x * edge + z] = atom;
				GameObject cell = new GameObject("Cell_" + x + "_" + z);
				cell.transform.parent = root.transform;
				cell.transform.position = new Vector3(x, 0f, z);
				switch (pRows[z][x])
				{
					case 'H': atom.Model = Model(cell, ModelType.HOUSE); break;
					case 'W': atom.Model = Model(cell, ModelType.WALL); break;
					case 'B': atom.Model = Model(cell, ModelType.BRIDGE); break;
					case 'F':
						atom.Model = Model(cell, ModelType.POSSIBLE_FINISH);
						FinishOfField finish = cell.AddComponent<FinishOfField>();
						finish.FinishSign = new GameObject("FinishSign");
						finish.FinishSign.transform.parent = cell.transform;
						finish.FinishSign.transform.localPosition = Vector3.zero;
						finish.FinishSign.SetActive(false);
						finish.NormalGO = new GameObject("NormalGO");
						finish.NormalGO.transform.parent = cell.transform;
						break;
				}
			}
		}
		return root;
	}

	static GameModel Model(GameObject pCell, ModelType pType)
	{
		GameModel model = pCell.AddComponent<GameModel>();
		model.ModelType = pType;
		return model;
	}
}
