/*
 * Builds the story and interlude scenes in code. RegisterStory maps each scene id to a builder.
 * Each builder calls StoryScene first, which calls Begin and then adds the scene script with its
 * story order. The builder then makes the GameObjects, colliders and components that script reads.
 * It wires them into public fields directly, or into private serialized fields by name through
 * StorySet. The three journey scenes share one builder and differ only in scene type, goal name,
 * start and end x, and the direction flag. Rows are laid out by formula: puppies 3 units apart
 * from x = -6 at y = -3, and cans 2 apart from x = -4 at y = -4.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The story scenes (journeys, outside the atelier, the cut-scenes driven by audio, Niva's call)
/// and the interludes (painting, parade, fetch). The camera looks along +z from z = -10; the objects
/// a child touches or drags sit apart on the screen.
/// </summary>
public static partial class Scenes
{
	static partial void RegisterStory()
	{
		// JourneyThere and JourneyThereAgain fly from x = -5 to x = 5 toward BlueBuilding, and
		// JourneyBack flies from 5 to -5 toward OrangePlanet. Only the first trip passes true for
		// mentioning the direction; JourneyBack's flag is never written, because StoryJourney sets
		// it only on a JourneyThereScene.
		Host.RegisterScene(SceneManager.STORY_JOURNEY_THERE, () => StoryJourney<JourneyThereScene>(PlaySceneType.JourneyThere, "BlueBuilding", -5f, 5f, true));
		Host.RegisterScene(SceneManager.STORY_JOURNEY_BACK, () => StoryJourney<JourneyBackScene>(PlaySceneType.JourneyBack, "OrangePlanet", 5f, -5f, false));
		Host.RegisterScene(SceneManager.STORY_JOURNEY_THERE_AGAIN, () => StoryJourney<JourneyThereScene>(PlaySceneType.JourneyThereAgain, "BlueBuilding", -5f, 5f, false));
		Host.RegisterScene(SceneManager.STORY_OUTSIDE_ATELIER, OutsideAtelier);
		Host.RegisterScene(SceneManager.STORY_RESTLESS_PUPPIES, RestlessPuppies);
		Host.RegisterScene(SceneManager.STORY_NEED_TO_RETURN, () =>
		{
			NeedToReturnScene s = StoryScene<NeedToReturnScene>(PlaySceneType.NeedToReturn);
			StoryMouse();
			// mDogs is set by name through reflection, so renaming that field on NeedToReturnScene
			// makes GetField return null, and SetValue then throws NullReferenceException.
			StorySet(s, "mDogs", StoryPuppies(StoryDogNames));
		});
		Host.RegisterScene(SceneManager.STORY_BACK_FOR_SNACK, () => StoryScene<BackForSnackScene>(PlaySceneType.BackForSnack));
		Host.RegisterScene(SceneManager.STORY_FIREWORK, Firework);
		Host.RegisterScene(SceneManager.STORY_LIGHT_TURNED_ON, () =>
		{
			LightTurnedOnScene s = StoryScene<LightTurnedOnScene>(PlaySceneType.LightTurnedOn);
			StoryMouse();
			s.FogMachine = Add<FogMachine>(Make("FogMachine"));
			// Here and There use the same points, x = -4 and x = 4 at z = 3, as the Firework
			// scene's HereThere pair.
			s.Here = Make("Here", null, new Vector3(-4f, 0f, 3f)).transform;
			s.There = Make("There", null, new Vector3(4f, 0f, 3f)).transform;
		});
		Host.RegisterScene(SceneManager.NIVA_CALL, NivaCall);
		Host.RegisterScene(SceneManager.INTERLUDE_PAINTING, Painting);
		Host.RegisterScene(SceneManager.INTERLUDE_PARADE, Parade);
		Host.RegisterScene(SceneManager.INTERLUDE_FETCH, Fetch);
	}

	/// <summary>
	/// The order fixes each dog's place in a row. Index i sits at x = -6 + 3i, so Mastiff is at -6
	/// and Pug at 6. In Parade it also fixes the seat, and Mastiff gets seat 0 under the spotlight.
	/// </summary>
	static readonly string[] StoryDogNames = { "Mastiff", "Dachshund", "Poodle", "Wolfdog", "Pug" };

	#region Helpers
	/// <summary>The scene's script, with its place in the story order.</summary>
	static T StoryScene<T>(PlaySceneType pType) where T : PlayScene<T>
	{
		Begin();
		T s = Add<T>(Make(typeof(T).Name));
		// Type is assigned only after Add has returned the new component.
		s.Type = pType;
		return s;
	}

	/// <summary>A private inspector field ([SerializeField]).</summary>
	static void StorySet(object pTarget, string pField, object pValue)
	{
		// Public fields are not found with these flags, and neither are private fields declared on
		// a base class. The field must be a non-public instance field declared on the runtime type
		// of pTarget itself.
		pTarget.GetType().GetField(pField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pTarget, pValue);
	}

	/// <summary>A touchable object (a box collider) with its script, at pPosition in its parent's space.</summary>
	static T StoryTouchable<T>(string pName, Vector3 pPosition, Transform pParent = null) where T : Component
	{
		GameObject go = Make(pName, pParent, pPosition);
		go.AddComponent<BoxCollider>();
		return Add<T>(go);
	}

	/// <summary>The narrator is the guide mouse, up in the corner.</summary>
	static Mouse3D StoryMouse()
	{
		// With the camera at z = -10 looking along +z, (-5, 3, 2) puts the narrator toward the top
		// left.
		return GuideMouse(new Vector3(-5f, 3f, 2f));
	}

	static Puppy StoryPuppy(string pName, Vector3 pPosition, Transform pParent = null)
	{
		Puppy p = StoryTouchable<Puppy>(pName, pPosition, pParent);
		p.Animator = p.gameObject.AddComponent<Animator>();
		p.ASource = p.gameObject.AddComponent<AudioSource>();
		p.Barking = new[] { Host.PlaceholderClip("Bark") };
		// An empty array rather than null, so code walking the accessory slots finds none; Parade
		// replaces it with one slot per accessory type.
		p.PossibleAccessories = new AccessoryContainer[0];
		return p;
	}

	/// <summary>Puppies in a row along the bottom of the screen.</summary>
	static Puppy[] StoryPuppies(string[] pNames)
	{
		Puppy[] puppies = new Puppy[pNames.Length];
		for (int i = 0; i < pNames.Length; i++)
		{
			// Worked example: i = 0 gives x = -6 and i = 4 gives x = 6. RestlessPuppies passes six
			// names, so its sixth puppy, Pug, lands at x = 9.
			puppies[i] = StoryPuppy(pNames[i], new Vector3(-6f + 3f * i, -3f, 0f));
		}
		return puppies;
	}

	static Material StoryMaterial(string pName)
	{
		return (Material)Host.Placeholder(typeof(Material), pName);
	}

	static ColorCan[] StoryCans(params string[] pColours)
	{
		ColorCan[] cans = new ColorCan[pColours.Length];
		for (int i = 0; i < cans.Length; i++)
		{
			// Worked example: Red, Blue and Yellow sit at x = -4, -2 and 0; in Parade, Pink and
			// Green sit at -4 and -2. The object and its material share the colour's name.
			cans[i] = StoryTouchable<ColorCan>(pColours[i], new Vector3(-4f + 2f * i, -4f, 0f));
			cans[i].ColorMaterial = StoryMaterial(pColours[i]);
		}
		return cans;
	}

	static Bell StoryBell()
	{
		return Add<Bell>(Make("Bell"));
	}
	#endregion

	#region Story
	/// <summary>The airship flies along x from its start to the goal, a trigger zone.</summary>
	static void StoryJourney<T>(PlaySceneType pType, string pGoal, float pFromX, float pToX, bool pMentionDirection) where T : PlayScene<T>
	{
		// The goal and the ship share y = 2 and z = 0, so the 2×2×2 trigger zone straddles the
		// ship's line of flight. The zone spans pToX ± 1 in x, and the ship starts 10 units away.
		// The Rigidbody on the ship is needed because Unity raises trigger events only when one of
		// the two colliders has a Rigidbody.
		T s = StoryScene<T>(pType);
		GameObject goal = Make(pGoal, null, new Vector3(pToX, 2f, 0f));
		BoxCollider zone = goal.AddComponent<BoxCollider>();
		zone.isTrigger = true;
		zone.size = new Vector3(2f, 2f, 2f);
		JourneyAirship ship = StoryTouchable<JourneyAirship>("Airship", new Vector3(pFromX, 2f, 0f));
		ship.gameObject.AddComponent<Rigidbody>();
		StorySet(ship, "mDestination", goal);
		StorySet(s, "mAirship", ship);
		// The guard is needed because StorySet throws when the field is absent, and only
		// JourneyThereScene is given mMentionDirection.
		if (s is JourneyThereScene)
		{
			StorySet(s, "mMentionDirection", pMentionDirection);
		}
	}

	static void OutsideAtelier()
	{
		OutsideAtelierScene s = StoryScene<OutsideAtelierScene>(PlaySceneType.OutsideAtelier);
		StoryMouse();
		s.Doors = Add<AtelierDoors>(Make("AtelierDoors", null, new Vector3(0f, 1f, 4.5f)));
		s.Doors.LeftHinge = Make("LeftHinge", s.Doors.transform).transform;
		s.Doors.AngleDelta = new Vector3(0f, -3f, 0f);
		s.Doors.AngleWhenOpened = new Vector3(0f, -90f, 0f);
		// The entrance stands at z = 4, half a unit in front of the doors at z = 4.5 (toward the
		// camera), so it can be touched. Its 2×3×1 collider spans x -1..1 and y -0.5..2.5.
		GameObject entrance = Make("Entrance", null, new Vector3(0f, 1f, 4f));
		entrance.AddComponent<BoxCollider>().size = new Vector3(2f, 3f, 1f);
		s.Entrance = entrance.transform;
		s.DistanceOnTouch = Make("DistanceOnTouch", null, Vector3.zero).transform;
		Transform dogs = Make("Dogs").transform;
		s.Dogs = new GameObject[StoryDogNames.Length];
		// These dogs are plain objects with colliders and no Puppy script, placed in the same row
		// as StoryPuppies under a shared "Dogs" parent.
		for (int i = 0; i < s.Dogs.Length; i++)
		{
			s.Dogs[i] = Make(StoryDogNames[i], dogs, new Vector3(-6f + 3f * i, -3f, 0f));
			s.Dogs[i].AddComponent<BoxCollider>();
		}
	}

	/// <summary>A route step: the transition toward a location and what plays there.</summary>
	static LocationTransition StoryTransition(string pName, Transform pParent, Vector3 pPlace, float pProbability)
	{
		LocationTransition t = Add<LocationTransition>(Make(pName, pParent));
		// The step has no conditions. It walks at speed 2 with the walking animation, then plays
		// the sit animation at the child Location placed at pPlace. pProbability is passed through
		// unchanged: RestlessPuppies gives 1 to its routes and 0 to GateZone.
		t.Transition = new Transition { SecondsToGo = 1f, Probability = pProbability, Speed = 2f,
			Conditions = new Transition.Condition[0], Animations = new[] { new PlayAnimation(Puppy.WALKING_ANIM, 0f, 0) } };
		t.Location = Add<Location>(Make(pName + "Location", t.transform, pPlace));
		t.Location.Animations = new[] { new PlayAnimation(Puppy.SIT_ANIM, 0.5f, 0) };
		return t;
	}

	static AgentMover StoryMover(Transform pParent, Puppy pAgent, params LocationTransition[] pRoute)
	{
		// The mover is named after its puppy, for example "HelenMover". It drives the Animator and
		// AudioSource that StoryPuppy put on the puppy, so it only works for puppies built by
		// StoryPuppy.
		AgentMover m = Add<AgentMover>(Make(pAgent.name + "Mover", pParent));
		m.Agent = pAgent.transform;
		m.Animator = pAgent.Animator;
		m.ASource = pAgent.ASource;
		m.LocationTransition = pRoute;
		return m;
	}

	static void RestlessPuppies()
	{
		RestlessPuppiesScene s = StoryScene<RestlessPuppiesScene>(PlaySceneType.RestlessPuppies);
		Mouse3D mouse = StoryMouse();
		// Helen is inserted at index 4 of this list, so the assignments below depend on this
		// order. Pug moves to index 5 and x = 9.
		Puppy[] p = StoryPuppies(new[] { "Mastiff", "Dachshund", "Poodle", "Wolfdog", "Helen", "Pug" });
		s.Mastiff = p[0];
		s.Dachshund = p[1];
		s.Poodle = p[2];
		s.Wolfdog = p[3];
		s.Helen = p[4];
		s.Pug = p[5];
		s.InitialMover = Make("InitialMover");
		// Vector3 is a value type, so each target is where the mouse stood at build time and does
		// not follow the mouse later. AroundMouse is one unit to the right of it.
		StoryMover(s.InitialMover.transform, s.Mastiff, StoryTransition("TowardMouse", s.InitialMover.transform, mouse.transform.position, 1f));
		StoryMover(s.InitialMover.transform, s.Wolfdog, StoryTransition("AroundMouse", s.InitialMover.transform, mouse.transform.position + Vector3.right, 1f));
		s.ComeHereMover = Make("ComeHereMover");
		s.GateZone = StoryTransition("GateZone", s.ComeHereMover.transform, new Vector3(0f, 0f, 5f), 0f);
		// Helen's route runs to LandingPlace and then to GateZone; the scene also keeps GateZone
		// in a field of its own.
		StoryMover(s.ComeHereMover.transform, s.Helen, StoryTransition("LandingPlace", s.ComeHereMover.transform, new Vector3(3f, 0f, 3f), 1f), s.GateZone);
		// Deactivated only after all of its movers and transitions have been built under it, so
		// the whole come-here route stays inactive until the scene activates it.
		s.ComeHereMover.SetActive(false);
	}

	static void Firework()
	{
		FireworkScene s = StoryScene<FireworkScene>(PlaySceneType.Firework);
		Mouse3D mouse = StoryMouse();
		GameObject lit = Make("LightDependentMouse", mouse.transform);
		lit.AddComponent<MeshRenderer>();
		s.LightDependentMouse = lit;
		s.LightDependent = Make("LightDependent");
		s.LightIndependent = Make("LightIndependent");
		s.DogsEyes = Make("DogsEyes");
		s.HereThere = new[] { Make("Here", null, new Vector3(-4f, 0f, 3f)).transform, Make("There", null, new Vector3(4f, 0f, 3f)).transform };
		s.LightSwitch = Make("LightSwitch", null, new Vector3(6f, 1f, 4f)).transform;
		// The eyes' Turning script is a child of the mouse, so the eyes move with it.
		s.MouseEyesTurning = Add<Turning>(Make("MouseEyes", mouse.transform));
		s.LightAnimator = Make("Light").AddComponent<Animator>();
		s.SquibAnimator = Make("Squib").AddComponent<Animator>();
		s.AfraidPuppeisAnim = Make("AfraidPuppies").AddComponent<Animator>();
		s.Puppies = StoryPuppies(StoryDogNames);
		s.FogMachine = Add<FogMachine>(Make("FogMachine"));
	}

	/// <summary>
	/// The mouse that takes the call carries the phone's script, so the events of its animator
	/// reach it; the phone's vibration plays on the same animator. Its placeholder states send the
	/// events: the ringing ItIsNivaCalling, fetching the mobile StartMovingToHand, the call
	/// CallAccepted, talking on it PutToMouthSpot.
	/// </summary>
	static void NivaCall()
	{
		NivaCallScene s = StoryScene<NivaCallScene>(PlaySceneType.NivaCall);
		StoryMouse();
		GameObject helenMouse = Make("HelenMouse", null, new Vector3(3f, 0f, 2f));
		Animator anim = helenMouse.AddComponent<Animator>();
		anim.AddTransition("vibrate", "ringing");
		anim.AddStateEvent("ringing", "ItIsNivaCalling");
		anim.AddTransition("FetchMobile", "fetchMobile");
		anim.AddStateEvent("fetchMobile", "StartMovingToHand");
		anim.AddTransition("Calling", "calling");
		anim.AddStateEvent("calling", "CallAccepted");
		anim.AddTransition("vibrateOnCalling", "talking");
		anim.AddStateEvent("talking", "PutToMouthSpot");
		s.Phone = Add<RingingPhone>(helenMouse);
		// One Animator serves both fields, so the phone's triggers and the scene's use of the
		// mouse animation drive the same states.
		s.Phone.Animator = s.HelenMouseAnimator = anim;
		s.Phone.PhoneTrans = Make("Phone", null, new Vector3(0f, -1f, 1f)).transform;
		s.Phone.HandSpot = Make("HandSpot", helenMouse.transform).transform;
		s.Phone.MouthSpot = Make("MouthSpot", helenMouse.transform).transform;
		// The speaker sits on the phone object, so the ringing plays from where the phone is, not
		// from the mouse.
		s.Phone.Speaker = s.Phone.PhoneTrans.gameObject.AddComponent<AudioSource>();
		s.Phone.Speaker.clip = Host.PlaceholderClip("Ringing");
		s.SleepingDogsAnimator = Make("SleepingDogsAnimator").AddComponent<Animator>();
		// Find returns null when no active object named "Main Camera" exists, and AddComponent
		// would then throw. A camera with that name must already be in the scene when this runs.
		s.CameraAnimator = GameObject.Find("Main Camera").AddComponent<Animator>();
		s.MouseExtraAnimator = Make("MouseExtra").AddComponent<Animator>();
		s.SleepingDogs = Make("SleepingDogs");
		s.AwakenDogs = Make("AwakenDogs");
		// The scene starts with the sleeping dogs shown and the awake set hidden.
		s.AwakenDogs.SetActive(false);
	}
	#endregion

	#region Interludes
	static void Painting()
	{
		PaintKennelScene s = StoryScene<PaintKennelScene>(PlaySceneType.Painting);
		StoryMouse();
		s.Bell = StoryBell();
		s.Cans = StoryCans("Red", "Blue", "Yellow");
		// The brush starts with the first can's material, Red.
		s.brushColor = s.Cans[0].ColorMaterial;
		s.Bricks = new Brick[6];
		for (int i = 0; i < s.Bricks.Length; i++)
		{
			// Worked example: x = -2.5 + i puts Brick1 at -2.5 and Brick6 at 2.5, six bricks
			// centred on x = 0 at y = 1. Each starts plastered.
			s.Bricks[i] = StoryTouchable<Brick>("Brick" + (i + 1), new Vector3(-2.5f + i, 1f, 0f));
			s.Bricks[i].gameObject.AddComponent<MeshRenderer>().material = StoryMaterial("Plaster");
		}
		s.pickedColorMarker = Make("PickedColor", null, new Vector3(5f, -4f, 0f));
		s.pickedColorMarker.AddComponent<MeshRenderer>();
	}

	/// <summary>Five seats; seat 0 under the spotlight on the turning chair. Every puppy has a slot
	/// for each accessory on display.</summary>
	static void Parade()
	{
		ParadeScene s = StoryScene<ParadeScene>(PlaySceneType.Parade);
		StoryMouse();
		s.Bell = StoryBell();
		s.TurningChair = StoryTouchable<Turnable>("TurningChair", new Vector3(0f, -1f, 1f));
		// The chair turns itself, so the puppies that follow it are given the chair's own
		// transform.
		s.TurningChair.RotationPlatform = s.TurningChair.transform;
		AccessoryType[] types = { AccessoryType.sunGlasses, AccessoryType.bowknot, AccessoryType.cylinder };
		// Parallel to types: index j pairs sunGlasses with eyes, bowknot with neck and cylinder
		// with head.
		string[] layers = { "eyes", "neck", "head" };
		s.AccessoriesOnDisplay = new Accessory[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			// The display column stands at x = 5, with items at y = 3, 1 and -1.
			Accessory a = StoryTouchable<Accessory>(types[i].ToString(), new Vector3(5f, 3f - 2f * i, 0f));
			a.Type = types[i];
			a.ForChangingColor = new Renderer[] { a.gameObject.AddComponent<MeshRenderer>() };
			s.AccessoriesOnDisplay[i] = a;
		}
		s.Colors = StoryCans("Pink", "Green");
		s.Positions = new Transform[StoryDogNames.Length];
		s.Puppies = new Puppy[StoryDogNames.Length];
		for (int i = 0; i < StoryDogNames.Length; i++)
		{
			// Worked example: seats 1 to 4 lie at x = -3.5, -1, 1.5 and 4 along y = 3. Seat 0 is
			// apart at (0, 0, 1), in front of the chair.
			s.Positions[i] = Make("Seat" + i, null, i == 0 ? new Vector3(0f, 0f, 1f) : new Vector3(-6f + 2.5f * i, 3f, 2f)).transform;
			// The puppy starts at the seat's position but is not parented to the seat.
			Puppy p = StoryPuppy(StoryDogNames[i], s.Positions[i].position);
			p.PossibleAccessories = new AccessoryContainer[types.Length];
			for (int j = 0; j < types.Length; j++)
			{
				// Each slot's anchor is a child of the puppy named after its layer, so a worn
				// accessory moves with the puppy.
				p.PossibleAccessories[j] = new AccessoryContainer { Type = types[j], Layer = layers[j], Transformation = Make(layers[j], p.transform).transform };
			}
			RotateWith turn = Add<RotateWith>(p.gameObject);
			turn.OtherTrans = s.TurningChair.RotationPlatform;
			// Every puppy follows the chair's rotation only once this flag is turned on.
			turn.ShouldRotateWith = false;
			s.Puppies[i] = p;
		}
	}

	/// <summary>The dog holds the stick in its mouth; the back plane is where a throw lands.</summary>
	static void Fetch()
	{
		FetchScene s = StoryScene<FetchScene>(PlaySceneType.Fetch);
		StoryMouse();
		s.Bell = StoryBell();
		GameObject dog = Make("Dog", null, new Vector3(3f, -3f, 2f));
		DogFetching fetching = Add<DogFetching>(dog);
		// The Puppy is a child at the dog's origin, so moving the dog object moves the puppy.
		fetching.Puppy = StoryPuppy("Puppy", Vector3.zero, dog.transform);
		// Not parented to the dog, so this spot keeps the dog's starting place after the dog runs
		// off.
		fetching.GoodDogSpot = Make("GoodDogSpot", null, dog.transform.position);
		GameObject back = Make("BackPlane", null, new Vector3(0f, 0f, 20f));
		// The plane stands at z = 20 and spans 40 × 20, so a throw toward the back meets it
		// anywhere on screen.
		back.AddComponent<BoxCollider>().size = new Vector3(40f, 20f, 0.1f);
		FetchStick stick = Add<FetchStick>(Make("Stick"));
		stick.gameObject.AddComponent<BoxCollider>();
		// At z = -1 in the dog's space, the mouth spot is on the side facing the camera.
		stick.SpotInMouth = Make("SpotInMouth", dog.transform, new Vector3(0f, 0.5f, -1f));
		stick.BackPlain = back;
		stick.Dog = fetching;
		// The stick and the dog's fetching script refer to each other, and both links are set
		// before the builder returns.
		fetching.Stick = stick;
	}
	#endregion
}
