// Stand-in for Unity (UnityEngine): the engine's own part that a player program drives. It keeps the
// scene's objects, runs the lifecycle in Unity's order (Awake, OnEnable, Start, FixedUpdate, Update,
// Invoke and coroutines, LateUpdate, OnGUI, end of frame, Destroy, level loads) and tells the player
// what happens (scene loads, clips, log lines). Not part of Unity's API: only the player calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		#region Events the player listens to
		public static event Action<string> SceneLoaded;
		public static event Action<string> ClipPlayed;
		public static event Action<string, string, LogType> Logged;
		public static event Action QuitRequested;
		#endregion

		#region Settings
		/// <summary>The folder behind Application.persistentDataPath.</summary>
		public static string DataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "playerdata");
		/// <summary>The folder that holds the game's Resources.</summary>
		public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>Length in seconds of a blank placeholder clip.</summary>
		public static float PlaceholderClipLength = 3f;
		public const float FrameTime = 1f / 30f;
		#endregion

		#region State
		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<GameObject> sPending = new List<GameObject>();
		static int sDeferDepth;
		internal static bool BuildingAsset;
		static readonly List<Object> sDestroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static readonly List<string> sSceneOrder = new List<string>();
		static string sLevelToLoad;
		internal static string sLoadedLevelName = string.Empty;
		internal static int sLoadedLevel = -1;
		internal static int sFrame;
		internal static float sTime, sDeltaTime, sRealtime, sTimeScale = 1f;
		internal static Application.LogCallback sLogCallback;
		static bool sInLog;
		#endregion

		#region Objects
		internal static void Register(GameObject pGo)
		{
			if (pGo.mIsAsset)
			{
				return;
			}
			sObjects.Add(pGo);
			if (sDeferDepth > 0)
			{
				sPending.Add(pGo);
			}
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in sObjects.ToArray())
			{
				if (!go.mDestroyed)
				{
					yield return go;
				}
			}
		}

		internal static IEnumerable<Object> FindObjects(Type pType)
		{
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.mComponents.ToArray())
				{
					if (pType.IsInstanceOfType(c) && !c.mDestroyed)
					{
						yield return c;
					}
				}
			}
		}

		/// <summary>Builds prefab assets: objects made inside are not part of the scene.</summary>
		public static GameObject BuildAsset(Func<GameObject> pBuild)
		{
			bool was = BuildingAsset;
			BuildingAsset = true;
			try
			{
				return pBuild();
			}
			finally
			{
				BuildingAsset = was;
			}
		}

		/// <summary>Inside, Awake and OnEnable wait until the outermost block ends, as while a scene
		/// loads: fields set after AddComponent are seen by Awake.</summary>
		public static IDisposable Defer()
		{
			sDeferDepth++;
			return new DeferBlock();
		}

		sealed class DeferBlock : IDisposable
		{
			bool mDone;

			public void Dispose()
			{
				if (mDone)
				{
					return;
				}
				mDone = true;
				if (--sDeferDepth > 0)
				{
					return;
				}
				while (sPending.Count > 0)
				{
					GameObject[] pending = sPending.ToArray();
					sPending.Clear();
					foreach (GameObject go in pending)
					{
						foreach (Component c in go.mComponents.ToArray())
						{
							Refresh(c);
						}
					}
				}
			}
		}

		internal static void RefreshHierarchy(GameObject pGo)
		{
			foreach (Transform t in pGo.transform.GetComponentsInChildren<Transform>(true))
			{
				foreach (Component c in t.gameObject.mComponents.ToArray())
				{
					Refresh(c);
				}
			}
		}

		/// <summary>Calls Awake, OnEnable or OnDisable when a behaviour's state has changed.</summary>
		internal static void Refresh(Component pComponent)
		{
			MonoBehaviour mb = pComponent as MonoBehaviour;
			GameObject go = pComponent.mGameObject;
			if (mb == null || mb.mDestroyed || go.mIsAsset)
			{
				return;
			}
			if (sDeferDepth > 0)
			{
				if (!sPending.Contains(go))
				{
					sPending.Add(go);
				}
				return;
			}
			bool active = go.activeInHierarchy;
			if (active && !mb.mAwoken)
			{
				mb.mAwoken = true;
				CallMagic(mb, "Awake");
				if (mb.mDestroyed)
				{
					return;
				}
				active = go.activeInHierarchy;
			}
			bool live = active && mb.mEnabled && mb.mAwoken;
			if (live && !mb.mLive)
			{
				mb.mLive = true;
				CallMagic(mb, "OnEnable");
			}
			else if (!live && mb.mLive)
			{
				mb.mLive = false;
				CallMagic(mb, "OnDisable");
			}
			if (!active)
			{
				StopCoroutines(mb);
			}
		}

		internal static void QueueDestroy(Object pObj)
		{
			if (!ReferenceEquals(pObj, null) && !sDestroyQueue.Contains(pObj))
			{
				sDestroyQueue.Add(pObj);
			}
		}

		internal static void DestroyNow(Object pObj)
		{
			if (ReferenceEquals(pObj, null) || pObj.mDestroyed)
			{
				return;
			}
			GameObject go = pObj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.mChildren.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				for (int i = go.mComponents.Count - 1; i >= 1; i--)
				{
					TearDown(go.mComponents[i]);
				}
				go.mDestroyed = true;
				go.transform.mDestroyed = true;
				go.transform.SetParentLocal(null);
				sObjects.Remove(go);
				return;
			}
			Component c = pObj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					return;
				}
				TearDown(c);
				c.mGameObject.mComponents.Remove(c);
				return;
			}
			pObj.mDestroyed = true;
		}

		static void TearDown(Component pComponent)
		{
			MonoBehaviour mb = pComponent as MonoBehaviour;
			if (mb != null)
			{
				if (mb.mLive)
				{
					mb.mLive = false;
					CallMagic(mb, "OnDisable");
				}
				if (mb.mAwoken)
				{
					CallMagic(mb, "OnDestroy");
				}
				StopCoroutines(mb);
			}
			pComponent.mDestroyed = true;
		}
		#endregion

		#region Reflection calls
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		/// <summary>Finds a method by name along the class chain, private ones included, as Unity does:
		/// the most derived declaration wins.</summary>
		static MethodInfo FindMethod(Type pType, string pName, int pArgCount)
		{
			string key = pType.AssemblyQualifiedName + ":" + pName + ":" + pArgCount;
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = pType; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == pName && m.GetParameters().Length <= pArgCount && !m.IsGenericMethodDefinition)
					{
						if (found == null || m.GetParameters().Length > found.GetParameters().Length)
						{
							found = m;
						}
					}
				}
				if (found != null)
				{
					break;
				}
			}
			sMethods[key] = found;
			return found;
		}

		/// <summary>Calls a method by name; an exception inside is logged, as Unity logs it.</summary>
		internal static object Call(MonoBehaviour pTarget, string pName, params object[] pArgs)
		{
			MethodInfo m = FindMethod(pTarget.GetType(), pName, pArgs.Length);
			if (m == null)
			{
				return null;
			}
			object[] args = new object[m.GetParameters().Length];
			Array.Copy(pArgs, args, args.Length);
			try
			{
				return m.Invoke(pTarget, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Log(inner.GetType().Name + ": " + inner.Message, inner.StackTrace ?? string.Empty, LogType.Exception);
				return null;
			}
		}

		static void CallMagic(MonoBehaviour pTarget, string pName)
		{
			object result = Call(pTarget, pName);
			if (result is IEnumerator)
			{
				StartCoroutine(pTarget, (IEnumerator)result);
			}
		}

		internal static void SendMessage(GameObject pGo, string pName, object pArg)
		{
			foreach (Component c in pGo.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.mDestroyed)
				{
					if (pArg == null)
					{
						Call(mb, pName);
					}
					else
					{
						Call(mb, pName, pArg);
					}
				}
			}
		}
		#endregion

		#region Invoke and coroutines
		sealed class Invocation
		{
			internal MonoBehaviour Target;
			internal string Method;
			internal float Due;
			internal float Repeat;
		}

		static readonly List<Invocation> sInvokes = new List<Invocation>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly object sEndOfFrame = new object();

		internal static void AddInvoke(MonoBehaviour pTarget, string pMethod, float pTime, float pRepeat)
		{
			sInvokes.Add(new Invocation { Target = pTarget, Method = pMethod, Due = sTime + pTime, Repeat = pRepeat });
		}

		internal static void CancelInvoke(MonoBehaviour pTarget, string pMethod)
		{
			sInvokes.RemoveAll(i => i.Target == pTarget && i.Method == pMethod);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
		{
			Coroutine co = new Coroutine { mOwner = pOwner };
			if (pRoutine == null)
			{
				co.mDone = true;
				return co;
			}
			co.mStack.Push(pRoutine);
			sCoroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour pOwner)
		{
			foreach (Coroutine co in sCoroutines)
			{
				if (ReferenceEquals(co.mOwner, pOwner))
				{
					co.mDone = true;
				}
			}
		}

		static void Advance(Coroutine pCo)
		{
			pCo.mWaitingFor = null;
			while (!pCo.mDone)
			{
				IEnumerator top = pCo.mStack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Log(e.GetType().Name + ": " + e.Message, e.StackTrace ?? string.Empty, LogType.Exception);
					pCo.mDone = true;
					return;
				}
				if (!moved)
				{
					pCo.mStack.Pop();
					if (pCo.mStack.Count == 0)
					{
						pCo.mDone = true;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					pCo.mStack.Push((IEnumerator)current);
					continue;
				}
				if (current is WaitForSeconds)
				{
					pCo.mWaitingFor = sTime + ((WaitForSeconds)current).mSeconds;
				}
				else if (current is WaitForEndOfFrame)
				{
					pCo.mWaitingFor = sEndOfFrame;
				}
				else if (current is Coroutine || current is WWW)
				{
					pCo.mWaitingFor = current;
				}
				else
				{
					pCo.mWaitingFor = sFrame;
				}
				return;
			}
		}

		static bool Ready(Coroutine pCo)
		{
			object w = pCo.mWaitingFor;
			if (w is int)
			{
				return (int)w < sFrame;
			}
			if (w is float)
			{
				return sTime >= (float)w;
			}
			if (w is Coroutine)
			{
				return ((Coroutine)w).mDone;
			}
			if (w is WWW)
			{
				return ((WWW)w).isDone;
			}
			return w == null;
		}

		static void RunCoroutines(bool pEndOfFrame)
		{
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (co.mDone || co.mOwner == null)
				{
					co.mDone = true;
					continue;
				}
				if ((co.mWaitingFor == sEndOfFrame) == pEndOfFrame && (pEndOfFrame || Ready(co)))
				{
					Advance(co);
				}
			}
			sCoroutines.RemoveAll(c => c.mDone);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(inv))
				{
					continue;
				}
				if (inv.Target == null)
				{
					sInvokes.Remove(inv);
					continue;
				}
				if (sTime < inv.Due)
				{
					continue;
				}
				if (inv.Repeat < 0f)
				{
					sInvokes.Remove(inv);
				}
				else
				{
					inv.Due += Math.Max(inv.Repeat, 0.0001f);
				}
				Call(inv.Target, inv.Method);
			}
		}
		#endregion

		#region Scenes
		/// <summary>Registers the builder that makes a scene's objects; the order gives level indices.</summary>
		public static void RegisterScene(string pName, Action pBuild)
		{
			if (!sScenes.ContainsKey(pName))
			{
				sSceneOrder.Add(pName);
			}
			sScenes[pName] = pBuild;
		}

		internal static void LoadLevel(string pName)
		{
			sLevelToLoad = pName;
		}

		internal static void LoadLevel(int pIndex)
		{
			sLevelToLoad = sSceneOrder[pIndex];
		}

		/// <summary>Loads a scene at once, as the app's first scene is loaded.</summary>
		public static void LoadFirstScene(string pName)
		{
			sLevelToLoad = pName;
			LoadPendingLevel();
		}

		static void LoadPendingLevel()
		{
			string name = sLevelToLoad;
			sLevelToLoad = null;
			foreach (GameObject go in LiveObjects())
			{
				if (go.transform.mParent == null && !go.mDontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
			sLoadedLevelName = name;
			sLoadedLevel = sSceneOrder.IndexOf(name);
			if (SceneLoaded != null)
			{
				SceneLoaded(name);
			}
			Action build;
			if (!sScenes.TryGetValue(name, out build))
			{
				Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.", string.Empty, LogType.Error);
				return;
			}
			// After the build, no OnLevelWasLoaded message goes to behaviours. Unity sends that
			// message to active behaviours once a level has loaded.
			using (Defer())
			{
				build();
			}
		}

		/// <summary>Forgets every object and timer, for a fresh start (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in LiveObjects())
			{
				go.mDestroyed = true;
				go.mComponents.ForEach(c => c.mDestroyed = true);
			}
			sObjects.Clear();
			sPending.Clear();
			sDestroyQueue.Clear();
			sInvokes.Clear();
			sCoroutines.Clear();
			sLevelToLoad = null;
			sLoadedLevelName = string.Empty;
			sLoadedLevel = -1;
			sFrame = 0;
			sTime = sRealtime = sDeltaTime = 0f;
			sTimeScale = 1f;
			sLogCallback = null;
			SceneLoaded = null;
			ClipPlayed = null;
			Logged = null;
			QuitRequested = null;
			Input.Reset();
			GUI.Reset();
		}
		#endregion

		#region Frame loop
		/// <summary>Runs one frame of the given real length.</summary>
		public static void Step(float pSeconds)
		{
			if (WWW.sPending > 0)
			{
				// A request runs in real time: frames wait for it as they would on a device.
				System.Threading.Thread.Sleep((int)(pSeconds * 1000f));
			}
			sFrame++;
			sDeltaTime = pSeconds * sTimeScale;
			sTime += sDeltaTime;
			sRealtime += pSeconds;

			List<MonoBehaviour> behaviours = LiveBehaviours();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (!mb.mStarted && mb.mLive && !mb.mDestroyed)
				{
					mb.mStarted = true;
					CallMagic(mb, "Start");
				}
			}
			behaviours = LiveBehaviours();
			// Physics steps here before FixedUpdate runs. Unity runs its internal physics step
			// after FixedUpdate.
			Physics.Simulate();
			// FixedUpdate runs exactly once per Step, whatever pSeconds is. Unity calls it on its
			// fixed timestep, so it may run zero, one or several times in a frame.
			ForEachLive(behaviours, "FixedUpdate");
			ForEachLive(behaviours, "Update");
			RunInvokes();
			RunCoroutines(false);
			ForEachLive(behaviours, "LateUpdate");
			Animator.Advance();
			GUI.BeginPass();
			ForEachLive(LiveBehaviours(), "OnGUI");
			GUI.EndPass();
			RunCoroutines(true);
			Input.EndFrame();

			while (sDestroyQueue.Count > 0)
			{
				Object[] queue = sDestroyQueue.ToArray();
				sDestroyQueue.Clear();
				foreach (Object o in queue)
				{
					DestroyNow(o);
				}
			}
			if (sLevelToLoad != null)
			{
				LoadPendingLevel();
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				foreach (Component c in go.mComponents)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.mLive)
					{
						list.Add(mb);
					}
				}
			}
			return list;
		}

		static void ForEachLive(List<MonoBehaviour> pBehaviours, string pMethod)
		{
			foreach (MonoBehaviour mb in pBehaviours)
			{
				if (mb.mLive && mb.mStarted && !mb.mDestroyed)
				{
					Call(mb, pMethod);
				}
			}
		}

		/// <summary>Tells every live behaviour that the app goes to the background (true) or comes
		/// back (false), as Unity sends OnApplicationPause. No frame runs in between.</summary>
		public static void ApplicationPause(bool pPaused)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (!mb.mDestroyed)
				{
					Call(mb, "OnApplicationPause", pPaused);
				}
			}
		}
		#endregion

		#region Player input
		/// <summary>The one finger of the coming frame, at a screen point.</summary>
		public static void Touch(TouchPhase pPhase, Vector2 pPosition)
		{
			Input.SetTouch(pPhase, pPosition);
		}

		/// <summary>A key pressed in the coming frame ("escape", "space", "menu").</summary>
		public static void PressKey(string pName)
		{
			Input.PressKey(pName);
		}

		/// <summary>Presses the GUI control with this text or texture name on the next pass.</summary>
		public static void PressControl(string pText)
		{
			GUI.Press(pText);
		}

		/// <summary>Types this text into the focused text field (else the first) on the next pass.</summary>
		public static void TypeText(string pText)
		{
			GUI.Type(pText);
		}

		/// <summary>Registers the builder of the prefab that Resources.Load(pPath) gives.</summary>
		public static void RegisterPrefab(string pPath, Func<GameObject> pBuild)
		{
			Resources.RegisterPrefab(pPath, pBuild);
		}
		#endregion

		#region Reports
		internal static void Log(string pMessage, string pStackTrace, LogType pType)
		{
			if (sInLog)
			{
				return;
			}
			sInLog = true;
			try
			{
				if (sLogCallback != null)
				{
					sLogCallback(pMessage, pStackTrace, pType);
				}
			}
			catch (Exception e)
			{
				if (Logged != null)
				{
					Logged("Exception in a log callback: " + e.Message, e.StackTrace, LogType.Exception);
				}
			}
			finally
			{
				sInLog = false;
			}
			if (Logged != null)
			{
				Logged(pMessage, pStackTrace, pType);
			}
		}

		internal static void ReportClip(string pName)
		{
			if (ClipPlayed != null)
			{
				ClipPlayed(pName);
			}
		}

		internal static void ReportQuit()
		{
			if (QuitRequested != null)
			{
				QuitRequested();
			}
		}

		/// <summary>A blank placeholder asset (texture, clip, skin, material, font, shader).</summary>
		public static Object Placeholder(Type pType, string pName)
		{
			if (pType == typeof(AudioClip))
			{
				return PlaceholderClip(pName);
			}
			Object o = (Object)Activator.CreateInstance(pType == typeof(Texture) ? typeof(Texture2D) : pType, true);
			o.name = pName;
			return o;
		}

		/// <summary>A blank placeholder clip of the nominal length, named after its asset.</summary>
		public static AudioClip PlaceholderClip(string pName)
		{
			return new AudioClip { name = pName, mLength = PlaceholderClipLength };
		}
		#endregion
	}
}
