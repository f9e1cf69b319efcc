using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's commands: wait S, gui, click TEXT, pull TEXT, type TEXT, touch NAME, drag NAME NAME2, key NAME,
/// objects [FILTER], background (the app goes to the background and comes back), quit. It prints scene
/// loads, clips played and log lines as they happen. No command unlocks content or jumps to a scene.
/// </summary>
public class Player
{
	const string Usage = "usage: wait S | gui | click TEXT | pull TEXT | type TEXT | touch NAME | drag NAME NAME2 | key NAME | objects [FILTER] | background | quit";
	const int DragFrames = 10;

	readonly TextWriter mOut;
	public bool HasQuit { get; private set; }

	public Player(TextWriter pOut)
	{
		mOut = pOut;
	}

	/// <summary>Registers the scenes and loads "start", as the built app does.</summary>
	public void Start()
	{
		Host.SceneLoaded += name => mOut.WriteLine("scene: " + name);
		Host.ClipPlayed += name => mOut.WriteLine("clip: " + name);
		Host.Logged += OnLog;
		Host.QuitRequested += () => { HasQuit = true; mOut.WriteLine("quit"); };
		Scenes.Register();
		Host.LoadFirstScene("start");
	}

	void OnLog(string pMessage, string pStack, LogType pType)
	{
		switch (pType)
		{
			case LogType.Log:
				mOut.WriteLine("log: " + pMessage);
				break;
			case LogType.Warning:
				mOut.WriteLine("warning: " + pMessage);
				break;
			case LogType.Exception:
				mOut.WriteLine("exception: " + pMessage + Environment.NewLine + pStack);
				break;
			default:
				mOut.WriteLine("error: " + pMessage);
				break;
		}
	}

	public void Execute(string pLine)
	{
		string line = pLine.Trim();
		int space = line.IndexOf(' ');
		string cmd = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		float seconds;
		switch (cmd)
		{
			case "":
				return;
			case "wait":
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					Run(seconds);
					return;
				}
				break;
			case "gui":
				PrintGui();
				return;
			case "click":
				if (arg.Length > 0)
				{
					Host.PressControl(arg);
					Frames(2);
					return;
				}
				break;
			case "pull":
				if (arg.Length > 0)
				{
					Pull(arg);
					return;
				}
				break;
			case "type":
				Host.TypeText(arg);
				Frames(2);
				return;
			case "touch":
				if (arg.Length > 0)
				{
					Drag(arg, arg);
					return;
				}
				break;
			case "drag":
				string[] names = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (names.Length == 2)
				{
					Drag(names[0], names[1]);
					return;
				}
				break;
			case "key":
				if (arg.Length > 0)
				{
					Host.PressKey(arg);
					Frames(2);
					return;
				}
				break;
			case "objects":
				PrintObjects(arg);
				return;
			case "background":
				Host.ApplicationPause(true);
				Host.ApplicationPause(false);
				return;
			case "quit":
				HasQuit = true;
				return;
		}
		mOut.WriteLine(Usage);
	}

	/// <summary>Runs the game for this many seconds of frames.</summary>
	public void Run(float pSeconds)
	{
		Frames(Mathf.CeilToInt(pSeconds / Host.FrameTime));
	}

	void Frames(int pCount)
	{
		for (int i = 0; i < pCount && !HasQuit; i++)
		{
			Host.Step(Host.FrameTime);
		}
	}

	void PrintGui()
	{
		foreach (GUI.Control c in GUI.LastPass)
		{
			string options = c.Options == null ? string.Empty : " [" + string.Join(" | ", c.Options) + "]";
			mOut.WriteLine(c.Kind + " \"" + c.Text + "\"" + options);
		}
	}

	void PrintObjects(string pFilter)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
		{
			if (pFilter.Length == 0 || go.name.IndexOf(pFilter, StringComparison.OrdinalIgnoreCase) >= 0 || go.tag == pFilter)
			{
				mOut.WriteLine(go.name + " [" + go.tag + "] " + go.transform.position);
			}
		}
	}

	/// <summary>A touch at one object's screen point, moved to another's, through TouchManager's
	/// raycasts. touch NAME is a drag onto the same object.</summary>
	void Drag(string pFrom, string pTo)
	{
		Vector3 from, to;
		if (!ScreenPoint(pFrom, out from) || !ScreenPoint(pTo, out to))
		{
			return;
		}
		Host.Touch(TouchPhase.Began, from);
		Frames(1);
		if (pFrom != pTo)
		{
			for (int i = 1; i <= DragFrames; i++)
			{
				Host.Touch(TouchPhase.Moved, Vector3.Lerp(from, to, (float)i / DragFrames));
				Frames(1);
			}
		}
		Host.Touch(TouchPhase.Ended, to);
		Frames(2);
	}

	/// <summary>Pulls a hanging button (HangingButton) down: holds the control with that text and
	/// moves the finger from the top of the screen to its bottom.</summary>
	void Pull(string pText)
	{
		Vector3 top = new Vector3(Screen.width / 2f, Screen.height, 0f);
		Host.PressControl(pText);
		Host.Touch(TouchPhase.Began, top);
		Frames(1);
		for (int i = 1; i <= DragFrames; i++)
		{
			Host.Touch(TouchPhase.Moved, new Vector3(top.x, top.y - Screen.height * i / DragFrames, 0f));
			Frames(1);
		}
		Host.Touch(TouchPhase.Ended, new Vector3(top.x, 0f, 0f));
		Frames(2);
	}

	bool ScreenPoint(string pName, out Vector3 pPoint)
	{
		pPoint = Vector3.zero;
		GameObject go = GameObject.Find(pName);
		int hash = pName.LastIndexOf('#');
		int nth;
		if (go == null && hash > 0 && int.TryParse(pName.Substring(hash + 1), out nth))
		{
			// NAME#N: the N-th active object of that name, in the order `objects` lists them.
			go = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
				.Where(g => g.name == pName.Substring(0, hash)).Skip(nth - 1).FirstOrDefault();
		}
		if (go == null)
		{
			mOut.WriteLine("no active object " + pName);
			return false;
		}
		if (Camera.main == null)
		{
			mOut.WriteLine("no camera");
			return false;
		}
		Collider c = go.GetComponent<Collider>();
		pPoint = Camera.main.WorldToScreenPoint(c != null ? c.bounds.center : go.transform.position);
		return true;
	}
}
