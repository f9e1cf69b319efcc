using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The extension games on the disc: planets (order, concept), cards (pair, opposite), shelf (same,
/// different) and gallery (order), with the layouts and objects their subtasks load.
/// </summary>
public static partial class Scenes
{
	static partial void RegisterExtensions()
	{
		Host.RegisterScene("planets_order", () => Planets(PlaySceneType.PlanetsOrder, TaskType.OrderPlanetsTask));
		Host.RegisterScene("planets_concept", () => Planets(PlaySceneType.PlanetsConcept, TaskType.ConceptPlanetsTask));
		RegisterPlanetsPrefabs();
		Host.RegisterScene("cards_pair", () => Cards(PlaySceneType.CardsPair, TaskType.PairCardsTask));
		Host.RegisterScene("cards_opposite", () => Cards(PlaySceneType.CardsOpposite, TaskType.OppositeCardsTask));
		Host.RegisterPrefab("cards/context/3x3", () => CardsContext(3));
		Host.RegisterPrefab("cards/context/1x3", () => CardsContext(1));
		Host.RegisterScene("shelf_same", () => Shelf(PlaySceneType.ShelfSame, TaskType.SameShelfTask));
		Host.RegisterScene("shelf_diff", () => Shelf(PlaySceneType.ShelfDiff, TaskType.DiffShelfTask));
		RegisterShelfPrefabs();
		Host.RegisterScene("gallery_order", Gallery);
		for (int n = 2; n <= 6; n++)
		{
			int count = n;
			Host.RegisterPrefab("gallery/order/layout/size" + count, () => GalleryLayout(count));
		}
	}

	#region Shared
	/// <summary>A game's controller on its own object: scene type and task file name set before Awake.</summary>
	static T GameScene<T>(PlaySceneType pType, TaskType pTask) where T : Game<T>
	{
		Begin();
		T game = Add<T>(Make(typeof(T).Name));
		game.Type = pType;
		game.taskType = pTask.ToString();
		Add<MaterialHolder>(Make("MaterialHolder"));
		Mouth();
		return game;
	}


	/// <summary>Makes a piece touchable: a unit box collider and a renderer.</summary>
	static GameObject Piece(GameObject pGo)
	{
		pGo.AddComponent<BoxCollider>();
		pGo.AddComponent<MeshRenderer>();
		return pGo;
	}

	static GameObject PiecePrefab(string pPath)
	{
		string name = pPath.Substring(pPath.LastIndexOf('/') + 1);
		return Piece(new GameObject(name));
	}
	#endregion

	#region Planets
	/// <summary>The planets game: the controller with its first-touch detector and orbit ellipse, the
	/// camera animator whose Move state sends OnHalfway, the Bell and the mouse's mouth.</summary>
	static void Planets(PlaySceneType pType, TaskType pTask)
	{
		PlanetsGame game = GameScene<PlanetsGame>(pType, pTask);
		game.FirstTouchDetector = Add<FirstTouchDetector>(Make("FirstTouchDetector"));
		Ellipse ellipse = Add<Ellipse>(Make("Ellipse"));
		ellipse.E = Make("E", ellipse.transform, new Vector3(-1f, 3f, 0f));
		ellipse.F = Make("F", ellipse.transform, new Vector3(1f, 3f, 0f));
		game.Ellipse = ellipse;
		GameObject cam = sRoot.transform.FindChild("Main Camera").gameObject;
		Animator animator = cam.AddComponent<Animator>();
		animator.AddTransition("move", "Move");
		animator.AddStateEvent("Move", "OnHalfway");
		Add<PlanetsCameraAnimator>(cam);
		Add<Bell>(Make("Bell"));
	}

	static readonly string[] sOrderLayouts = { "size/3", "size/4", "size/5a", "amount/4", "amount/5", "amount/6", "numbers/3_1", "numbers/3_2",
		"numbers/4", "numbers/5", "numbers/6", "amountAndNumbers/3", "amountAndNumbers/4", "amountAndNumbers/5" };
	static readonly string[] sConceptLayouts = { "2_asteroid/3_obj", "2_asteroid/4_obj", "2_asteroid/5_obj", "2_asteroid/6_obj", "2_asteroid/8_obj",
		"2_asteroid/8_obj_v2", "2_asteroid/12_obj", "3_asteroid/7_obj", "3_asteroid/6_obj", "3_asteroid/5_obj_v2", "3_asteroid/6_obj_v2" };

	static void RegisterPlanetsPrefabs()
	{
		foreach (string layout in sOrderLayouts)
		{
			string name = layout.Substring(layout.IndexOf('/') + 1);
			int count = name[0] - '0';
			Host.RegisterPrefab("planets/order/layout/" + layout, () => OrderLayout(count));
		}
		foreach (string layout in sConceptLayouts)
		{
			int asteroids = layout[0] - '0';
			string obj = layout.Substring(layout.IndexOf('/') + 1);
			int count = int.Parse(obj.Substring(0, obj.IndexOf('_')));
			Host.RegisterPrefab("planets/concept/layout/" + layout, () => ConceptLayout(asteroids, count));
		}
		Host.RegisterPrefab("planets/objects/ball", () => PiecePrefab("ball"));
		for (int i = 1; i <= OrderPlanetsSubtask.MAXIMUM_NUMBER_OF_ASTEROIDS; i++)
		{
			int n = i;
			Host.RegisterPrefab("planets/objects/stars" + n, () => PiecePrefab("stars" + n));
			Host.RegisterPrefab("planets/numbers/" + n, () => PiecePrefab("number" + n));
		}
	}

	/// <summary>Asteroid1..N in a row below the orbit; above them, Orbit1..N each hold an
	/// ObjToAsteroid marker tagged with the asteroid its RefPlanetsObject belongs on.</summary>
	static GameObject OrderLayout(int pCount)
	{
		GameObject layout = new GameObject("OrderLayout");
		for (int i = 1; i <= pCount; i++)
		{
			float x = (i - (pCount + 1) / 2f) * 2f;
			Piece(Make("Asteroid" + i, layout.transform, new Vector3(x, -3f, 0f), "Asteroid" + i)).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			Transform orbit = Make("Orbit" + i, layout.transform, Vector3.zero).transform;
			Transform marker = Make("ObjToAsteroid", orbit, Vector3.zero, "Asteroid" + i).transform;
			Make("Ref", marker, new Vector3((i - (pCount + 1) / 2f) * 0.9f, 4.54f, 0f), "RefPlanetsObject");
		}
		return layout;
	}

	/// <summary>"asteroids" holds one Asteroid1-tagged group of colour-tagged asteroids (Green,
	/// Orange, and Blue for three); Obj1..N each hold a RefPlanetsObject above them.</summary>
	static GameObject ConceptLayout(int pAsteroids, int pCount)
	{
		GameObject layout = new GameObject("ConceptLayout");
		Transform group = Make("Asteroid1", Make("asteroids", layout.transform, Vector3.zero).transform, Vector3.zero, ConceptPlanetsObject.ASTEROIDS_TAG).transform;
		string[] colors = { "Green", "Orange", "Blue" };
		for (int i = 0; i < pAsteroids; i++)
		{
			Piece(Make(colors[i], group, new Vector3((i - (pAsteroids - 1) / 2f) * 3f, -3f, 0f), colors[i])).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		}
		for (int i = 1; i <= pCount; i++)
		{
			Transform holder = Make("Obj" + i, layout.transform, Vector3.zero).transform;
			Make("Ref", holder, new Vector3((i - (pCount + 1) / 2f) * 1.2f, 3f, 0f), "RefPlanetsObject");
		}
		return layout;
	}
	#endregion

	#region Cards
	/// <summary>The cards game: the controller with the nine lines that link a left slot to a right
	/// one (index 3 * slot + slot), the Bell and the mouse's mouth.</summary>
	static void Cards(PlaySceneType pType, TaskType pTask)
	{
		CardsGame game = GameScene<CardsGame>(pType, pTask);
		game.ProtoConnections = new GameObject[9];
		for (int i = 0; i < game.ProtoConnections.Length; i++)
		{
			game.ProtoConnections[i] = Make("Connection" + i);
			game.ProtoConnections[i].AddComponent<MeshRenderer>();
			game.ProtoConnections[i].SetActive(false);
		}
		Add<Bell>(Make("Bell"));
	}

	/// <summary>Left0..N-1 (tagged Left) and Right0..2 slots, each with a Frame and a Canvas holding
	/// the card (tagged ResGalleryObject) that the subtask paints.</summary>
	static GameObject CardsContext(int pLeft)
	{
		GameObject context = new GameObject("CardsContext");
		for (int i = 0; i < 3; i++)
		{
			if (i < pLeft)
			{
				CardSlot(context.transform, "Left" + i, new Vector3(-3f, 2f - 2f * i, 0f)).tag = "Left";
			}
			CardSlot(context.transform, "Right" + i, new Vector3(3f, 2f - 2f * i, 0f));
		}
		return context;
	}

	static GameObject CardSlot(Transform pParent, string pName, Vector3 pPosition)
	{
		GameObject slot = Make(pName, pParent, pPosition);
		Make("Frame", slot.transform, Vector3.zero, "Frame").AddComponent<MeshRenderer>();
		Piece(Make("Card", Make("Canvas", slot.transform, Vector3.zero).transform, Vector3.zero, "ResGalleryObject"));
		return slot;
	}
	#endregion

	#region Shelf
	/// <summary>The shelf game: the controller with the material holder and solution arrow, the
	/// highlight, the camera's shelf slide, the Bell and the mouse's mouth.</summary>
	static void Shelf(PlaySceneType pType, TaskType pTask)
	{
		ShelfGame game = GameScene<ShelfGame>(pType, pTask);
		game.mMaterialHolder = (MaterialHolder)Object.FindObjectOfType(typeof(MaterialHolder));
		game.SolutionArrow = Make("SolutionArrow");
		game.SolutionArrow.AddComponent<MeshRenderer>();
		Add<SolutionArrow>(game.SolutionArrow);
		GameObject highlight = Make("Highlight");
		highlight.AddComponent<MeshRenderer>();
		Add<Highlight>(highlight);
		CameraShelfSlide slide = Add<CameraShelfSlide>(sRoot.transform.FindChild("Main Camera").gameObject);
		slide.mBottomLeft = Make("BottomLeft");
		slide.mBottomRight = Make("BottomRight");
		slide.mTopLeft = Make("TopLeft");
		slide.mTopRight = Make("TopRight");
		Add<Bell>(Make("Bell"));
	}

	static void RegisterShelfPrefabs()
	{
		Host.RegisterPrefab("shelf/layout/shelfBox", () => ShelfBox(false));
		Host.RegisterPrefab("shelf/layout/shelfBoxHowTo", () => ShelfBox(true));
		foreach (string layout in new[] { "4", "5", "6", "4a" })
		{
			int count = layout[0] - '0';
			Host.RegisterPrefab("shelf/layout/" + layout, () => ShelfRow(count));
		}
		Host.RegisterPrefab("shelf/objects/teddyBlue", () => PiecePrefab("teddyBlue"));
		Host.RegisterPrefab("shelf/objects/teddy", () =>
		{
			GameObject teddy = PiecePrefab("teddy");
			RelatedGameObj related = teddy.AddComponent<RelatedGameObj>();
			GameObject[] blue = { (GameObject)Resources.Load("shelf/objects/teddyBlue") };
			related.ListsOfRelatedObjects = new RelatedGameObj.RelationContainer[3];
			for (int i = 0; i < 3; i++)
			{
				related.ListsOfRelatedObjects[i] = new RelatedGameObj.RelationContainer
				{
					RelatedBy = RelatedGameObj.Type.ColorVariation, DifficultyType = (DifficultyLevel.Type)i, RelatedObjects = blue
				};
			}
			return teddy;
		});
	}

	/// <summary>The box of six shelves (Shelf1..6, tagged LayoutShelf1..6, each a Layout with two
	/// ShelfObject places); the how-to box also holds the left and right duck, snail and locomotive.</summary>
	static GameObject ShelfBox(bool pHowTo)
	{
		GameObject box = new GameObject("ShelfBox");
		for (int i = 1; i <= SameShelfTask.NUMBER_OF_SUBTASKS; i++)
		{
			GameObject shelf = Make("Shelf" + i, box.transform, new Vector3(((i - 1) % 3 - 1) * 4f, i <= 3 ? 2f : -2f, 0f), "LayoutShelf" + i);
			shelf.AddComponent<Layout>();
			Make("Left", shelf.transform, new Vector3(-0.8f, 0f, 0f), "ShelfObject");
			Make("Right", shelf.transform, new Vector3(0.8f, 0f, 0f), "ShelfObject");
		}
		if (pHowTo)
		{
			string[] toys = { "Duck", "Snail", "Loccomotive" };
			for (int i = 0; i < toys.Length; i++)
			{
				Piece(Make("left" + toys[i], box.transform, new Vector3(-1f, 6f + 2f * i, 0f))).AddComponent<Rigidbody>();
				Piece(Make("right" + toys[i], box.transform, new Vector3(1f, 6f + 2f * i, 0f))).AddComponent<Rigidbody>();
			}
		}
		return box;
	}

	/// <summary>One shelf of N ShelfObject places in a row.</summary>
	static GameObject ShelfRow(int pCount)
	{
		GameObject row = new GameObject("ShelfRow");
		for (int i = 0; i < pCount; i++)
		{
			Make("Place" + i, row.transform, new Vector3((i - (pCount - 1) / 2f) * 1.6f, 0f, 0f), "ShelfObject");
		}
		return row;
	}
	#endregion

	#region Gallery
	/// <summary>The gallery game: the controller with a canvas material per photo, the camera's
	/// gallery slide, the Bell and the mouse's mouth.</summary>
	static void Gallery()
	{
		GalleryGame game = GameScene<GalleryGame>(PlaySceneType.GalleryOrder, TaskType.OrderGalleryTask);
		game.CanvasMats = new Material[6];
		for (int i = 0; i < game.CanvasMats.Length; i++)
		{
			game.CanvasMats[i] = (Material)Host.Placeholder(typeof(Material), "CanvasMat" + i);
		}
		CameraGallerySlide slide = Add<CameraGallerySlide>(sRoot.transform.FindChild("Main Camera").gameObject);
		slide.mLeft = Make("GalleryLeft");
		slide.mRight = Make("GalleryRight");
		Add<Bell>(Make("Bell"));
	}

	/// <summary>Frames on the wall (Place0..N-1, tagged Photo0..N-1, each holding a Frame) behind
	/// the row of photos below (Slot0..N-1, tagged Photo0..N-1, each holding a Canvas).</summary>
	static GameObject GalleryLayout(int pCount)
	{
		GameObject layout = new GameObject("GalleryLayout");
		layout.AddComponent<Layout>();
		for (int i = 0; i < pCount; i++)
		{
			float x = (i - (pCount - 1) / 2f) * 2f;
			Piece(Make("Frame", Make("Place" + i, layout.transform, new Vector3(x, 2f, 1f), "Photo" + i).transform, Vector3.zero, "Frame"));
			Piece(Make("Canvas", Make("Slot" + i, layout.transform, new Vector3(x, -2f, 0f), "Photo" + i).transform, Vector3.zero, "ResGalleryObject"));
		}
		return layout;
	}
	#endregion
}
