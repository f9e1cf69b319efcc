// Stand-in for Unity (UnityEngine): Application, Time, Screen, Debug and Input, fed by the Host and
// the player program.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	#region Application
	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Set by Host.DataPath (the player's setting; tests use a temporary folder); exists, as on a device.</summary>
		public static string persistentDataPath { get { System.IO.Directory.CreateDirectory(Host.DataPath); return Host.DataPath; } }
		public static string dataPath { get { return System.IO.Path.Combine(Host.DataPath, "Assets"); } }
		public static string loadedLevelName { get { return Host.sLoadedLevelName; } }
		public static int loadedLevel { get { return Host.sLoadedLevel; } }
		/// <summary>
		/// Always Android in this stub, where Unity reports the platform it actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string pName)
		{
			Host.LoadLevel(pName);
		}

		public static void LoadLevel(int pIndex)
		{
			Host.LoadLevel(pIndex);
		}

		/// <summary>No browser here: the URL is logged.</summary>
		public static void OpenURL(string pUrl)
		{
			Debug.Log("OpenURL " + pUrl);
		}

		public static void Quit()
		{
			Host.ReportQuit();
		}

		public static void RegisterLogCallback(LogCallback pHandler)
		{
			Host.sLogCallback = pHandler;
		}
	}
	#endregion

	#region Time, Screen, Debug
	public sealed class Time
	{
		public static float deltaTime { get { return Host.sDeltaTime; } }
		public static float time { get { return Host.sTime; } }
		public static float realtimeSinceStartup { get { return Host.sRealtime; } }
		public static float timeScale { get { return Host.sTimeScale; } set { Host.sTimeScale = value; } }
	}

	public sealed class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 screen at 132 dpi in this stub, where Unity reports the real
		/// display's size and density.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static float dpi { get { return 132f; } }
		public static int sleepTimeout { get; set; }
	}

	public sealed class Debug
	{
		public static void Log(object pMessage)
		{
			Host.Log(pMessage == null ? "Null" : pMessage.ToString(), Environment.StackTrace, LogType.Log);
		}

		public static void LogWarning(object pMessage)
		{
			Host.Log(pMessage == null ? "Null" : pMessage.ToString(), Environment.StackTrace, LogType.Warning);
		}
	}
	#endregion

	#region Input
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Space, Escape, Menu }

	public struct Touch
	{
		internal TouchPhase mPhase;
		internal Vector2 mPosition;

		public TouchPhase phase { get { return mPhase; } }
		public Vector2 position { get { return mPosition; } }
	}

	/// <summary>Touches, mouse, keys and axes as the player sets them for the coming frame.</summary>
	public sealed class Input
	{
		static readonly List<Touch> sTouches = new List<Touch>();
		static readonly HashSet<string> sKeysDown = new HashSet<string>();
		static readonly HashSet<string> sKeysHeld = new HashSet<string>();
		static Vector3 sMousePosition;
		static bool sMouseHeld, sMouseDown, sMouseUp;

		public static int touchCount { get { return sTouches.Count; } }
		public static Vector3 mousePosition { get { return sMousePosition; } }

		public static Touch GetTouch(int pIndex)
		{
			return sTouches[pIndex];
		}

		public static float GetAxis(string pAxisName)
		{
			// Every axis reads 0 in this stub, where Unity returns the axis value set up in its
			// input manager.
			return 0f;
		}

		public static bool GetKey(KeyCode pKey)
		{
			return sKeysHeld.Contains(pKey.ToString().ToLowerInvariant());
		}

		public static bool GetKeyDown(KeyCode pKey)
		{
			return GetKeyDown(pKey.ToString().ToLowerInvariant());
		}

		public static bool GetKeyDown(string pName)
		{
			return sKeysDown.Contains(pName.ToLowerInvariant());
		}

		public static bool GetMouseButton(int pButton)
		{
			// Only button 0 can read as pressed here, following the one touch; Unity also reports
			// the right and middle buttons.
			return pButton == 0 && sMouseHeld;
		}

		public static bool GetMouseButtonDown(int pButton)
		{
			return pButton == 0 && sMouseDown;
		}

		public static bool GetMouseButtonUp(int pButton)
		{
			return pButton == 0 && sMouseUp;
		}

		/// <summary>Sets the one finger of the coming frame; the mouse follows it, as on a device.</summary>
		internal static void SetTouch(TouchPhase pPhase, Vector2 pPosition)
		{
			sTouches.Clear();
			sTouches.Add(new Touch { mPhase = pPhase, mPosition = pPosition });
			sMousePosition = pPosition;
			sMouseDown = pPhase == TouchPhase.Began;
			sMouseUp = pPhase == TouchPhase.Ended;
			sMouseHeld = pPhase != TouchPhase.Ended;
		}

		/// <summary>Presses a key for the coming frame (a lower-case name such as "escape").</summary>
		internal static void PressKey(string pName)
		{
			sKeysDown.Add(pName.ToLowerInvariant());
			sKeysHeld.Add(pName.ToLowerInvariant());
		}

		internal static void EndFrame()
		{
			sKeysDown.Clear();
			sKeysHeld.Clear();
			if (sTouches.Count > 0 && sTouches[0].mPhase == TouchPhase.Ended)
			{
				sTouches.Clear();
			}
			sMouseDown = sMouseUp = false;
		}

		internal static void Reset()
		{
			sTouches.Clear();
			sKeysDown.Clear();
			sKeysHeld.Clear();
			sMouseHeld = sMouseDown = sMouseUp = false;
		}
	}
	#endregion
}
