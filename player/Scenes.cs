using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene table: per scene name, the GameObjects that carry the project's scripts and the objects
/// the scripts look up (by name, tag or inspector field), with blank placeholder art. Every scene's
/// objects hang under one root whose first child is the LoopGate, as in the game's scenes.
/// </summary>
public static partial class Scenes
{
	static GameObject sRoot;

	public static void Register()
	{
		Host.RegisterScene("start", StartScene);
		Host.RegisterScene("gate", Gate);
		Host.RegisterScene("switchUser", SwitchUserScene);
		Host.RegisterScene("createUser", () => UserMenu<CreateUser>());
		Host.RegisterScene("editUser", () => UserMenu<EditUser>());
		Host.RegisterScene("options", () => Menu<Options>());
		Host.RegisterScene("store", StoreScene);
		Host.RegisterScene("aboutApp", AboutApp);
		RegisterMain();
		RegisterRow();
		RegisterPanorama();
		RegisterNavigation();
		RegisterStory();
		RegisterExtensions();
	}

	// Each part of the game registers its scenes and prefabs in its own file.
	static partial void RegisterMain();
	static partial void RegisterRow();
	static partial void RegisterPanorama();
	static partial void RegisterNavigation();
	static partial void RegisterStory();
	static partial void RegisterExtensions();

	#region Helpers
	/// <summary>Starts a scene: its root, the LoopGate and a camera tagged MainCamera.</summary>
	static void Begin()
	{
		sRoot = new GameObject("Scene");
		Make("LoopGate").AddComponent<LoopGate>();
		MainCamera(sRoot.transform);
	}

	static Camera MainCamera(Transform pParent)
	{
		GameObject cam = new GameObject("Main Camera");
		cam.transform.parent = pParent;
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		return cam.AddComponent<Camera>();
	}

	/// <summary>A scene object under pParent (the root if none); when given, at pPosition in its
	/// parent's space and tagged pTag.</summary>
	static GameObject Make(string pName, Transform pParent = null, Vector3? pPosition = null, string pTag = null)
	{
		GameObject go = new GameObject(pName);
		go.transform.parent = pParent ?? sRoot.transform;
		if (pPosition.HasValue)
		{
			go.transform.localPosition = pPosition.Value;
		}
		if (pTag != null)
		{
			go.tag = pTag;
		}
		return go;
	}

	/// <summary>Adds a script and gives its empty art fields (textures, clips, skins, materials, fonts)
	/// blank placeholders named after the field, as the inspector would hold them.</summary>
	static T Add<T>(GameObject pGo) where T : Component
	{
		T c = pGo.AddComponent<T>();
		for (Type t = typeof(T); t != null && t.Assembly != typeof(UnityEngine.Object).Assembly; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool inspector = f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
				if (inspector && IsArt(f.FieldType) && f.GetValue(c) == null)
				{
					f.SetValue(c, Host.Placeholder(f.FieldType, f.Name));
				}
			}
		}
		return c;
	}

	static bool IsArt(Type pType)
	{
		return pType == typeof(Texture2D) || pType == typeof(Texture) || pType == typeof(AudioClip) || pType == typeof(GUISkin)
			|| pType == typeof(Material) || pType == typeof(Font) || pType == typeof(Shader);
	}
	#endregion

	#region Start, gate and menus
	static void StartScene()
	{
		Begin();
		StartScene start = Add<StartScene>(Make("StartScene"));
		start.IntroMusic = Host.PlaceholderClip("IntroMusic");
		start.TSlogoGraphics = Make("TSlogoGraphics");
		start.AppImgGraphics = Make("AppImgGraphics");
		start.AppImgGraphics.SetActive(false);
	}

	/// <summary>The persistent objects: App with TouchManager, GeneralGUI, FingerPrint and
	/// FeedbackManager on one object kept across loads, AudioManager, Fader, the store's event
	/// objects, a camera, and the LoopGate last.</summary>
	static void Gate()
	{
		GameObject app = new GameObject("App");
		// App's inspector reference object: the unit object that placed models are scaled against.
		GameObject reference = new GameObject("ReferenceObject");
		reference.transform.parent = app.transform;
		Add<App>(app).referenceObject = reference;
		Add<TouchManager>(app);
		Add<GeneralGUI>(app).mScrollSwipe = Add<VerticalSwipe>(app);
		Add<FingerPrint>(app);
		Add<FeedbackManager>(app);
		new GameObject("StoreEvents").transform.parent = app.transform;
		new GameObject("CoreEvents").transform.parent = app.transform;
		Add<AudioManager>(new GameObject("AudioManager"));
		Add<Fader>(new GameObject("Fader"));
		MainCamera(null);
		new GameObject("LoopGate").AddComponent<LoopGate>();
	}

	static T Menu<T>() where T : Component
	{
		Begin();
		return Add<T>(Make(typeof(T).Name));
	}

	/// <summary>SwitchUser speaks its prompts through the guide mouse.</summary>
	static void SwitchUserScene()
	{
		Menu<SwitchUser>();
		GuideMouse(Vector3.zero);
	}

	/// <summary>The guide mouse (Mouse3D) with its animator, turning and talking mouth.</summary>
	static Mouse3D GuideMouse(Vector3 pPosition)
	{
		GameObject go = Make("Mouse3D");
		go.transform.position = pPosition;
		Mouse3D mouse = Add<Mouse3D>(go);
		mouse.Animator = go.AddComponent<Animator>();
		mouse.MyTurning = Add<Turning>(go);
		mouse.Mouth = Mouth(go.transform);
		return mouse;
	}

	/// <summary>The mouse's mouth that speaks the instructions; its animator plays Talking and Smile.</summary>
	static MouseMouth Mouth(Transform pParent = null)
	{
		MouseMouth mouth = Add<MouseMouth>(Make("MouseMouth", pParent));
		mouth.mMouthAnim = mouth.gameObject.AddComponent<Animator>();
		return mouth;
	}

	static void UserMenu<T>() where T : Component
	{
		T menu = Menu<T>();
		SimpleMainMenu main = Add<SimpleMainMenu>(Make("SimpleMainMenu"));
		menu.GetType().GetField("mMainMenu").SetValue(menu, main);
	}

	/// <summary>The store with its scroll swipe and an icon per task and per interlude it names.</summary>
	static void StoreScene()
	{
		Store store = Menu<Store>();
		store.mScrollSwipe = Add<VerticalSwipe>(Make("VerticalSwipe"));
		store.TaskIcons = Icons("TaskIcon", 9);
		store.InterludeIcons = Icons("InterludeIcon", 3);
	}

	static Texture2D[] Icons(string pName, int pCount)
	{
		Texture2D[] icons = new Texture2D[pCount];
		for (int i = 0; i < pCount; i++)
		{
			icons[i] = (Texture2D)Host.Placeholder(typeof(Texture2D), pName + i);
		}
		return icons;
	}

	static void AboutApp()
	{
		AboutApp about = Menu<AboutApp>();
		about.mScrollSwipe = Add<VerticalSwipe>(Make("VerticalSwipe"));
		about.UserMessageConnection = Host.BuildAsset(() =>
		{
			GameObject go = new GameObject("UserMessageConnection");
			go.AddComponent<UserMessageConnection>();
			return go;
		});
	}
	#endregion
}
