// Stand-in for Unity (UnityEngine): immediate-mode GUI. Every control drawn in an OnGUI pass is
// recorded (kind, text or texture name, rect); a control the player was told to press returns true on
// the next pass, text fields return the text typed for them, toolbars and grids the chosen index.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	#region GUI
	public sealed class GUI
	{
		/// <summary>One control drawn in the last pass.</summary>
		public sealed class Control
		{
			public string Kind;
			public string Text;
			public Rect Rect;
			public string[] Options;
		}

		static List<Control> sDrawing = new List<Control>();
		static List<Control> sLastPass = new List<Control>();
		static string sPress;
		static int sPressSkip;
		static string sTyped;
		static string sNextName, sFocusName;
		static int sTextIndex, sFocusIndex = -1;

		public static bool changed { get; private set; }
		public static Color color { get; set; }
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static GUISkin skin { get; set; }

		static GUI()
		{
			color = Color.white;
			skin = new GUISkin();
		}

		#region Player side
		/// <summary>The controls of the last finished pass.</summary>
		public static IList<Control> LastPass { get { return sLastPass.AsReadOnly(); } }

		/// <summary>Presses, on the next pass, the control with that text or texture name; "TEXT#N" the
		/// N-th control drawn with that text or option.</summary>
		internal static void Press(string pText)
		{
			int hash = pText.LastIndexOf('#');
			int n;
			if (hash > 0 && int.TryParse(pText.Substring(hash + 1), out n) && n > 0)
			{
				pText = pText.Substring(0, hash);
			}
			else
			{
				n = 1;
			}
			sPress = pText;
			sPressSkip = n - 1;
		}

		/// <summary>Whether the pressed text is this control's, counting off the "#N" ordinal.</summary>
		static bool Hit(bool pMatch)
		{
			if (pMatch && sPressSkip > 0)
			{
				sPressSkip--;
				return false;
			}
			return pMatch;
		}

		/// <summary>Gives the focused text field (else the first one) this text on the next pass.</summary>
		internal static void Type(string pText)
		{
			sTyped = pText;
		}

		internal static void BeginPass()
		{
			sDrawing = new List<Control>();
			sTextIndex = 0;
			changed = false;
		}

		internal static void EndPass()
		{
			sLastPass = sDrawing;
			sPress = null;
			if (sTyped != null && sTextIndex > 0)
			{
				sTyped = null;
			}
		}

		internal static void Reset()
		{
			sDrawing = new List<Control>();
			sLastPass = new List<Control>();
			sPress = sTyped = sNextName = sFocusName = null;
			sFocusIndex = -1;
		}

		static Control Record(string pKind, string pText, Rect pRect)
		{
			Control c = new Control { Kind = pKind, Text = pText ?? string.Empty, Rect = pRect };
			sDrawing.Add(c);
			return c;
		}

		static bool Pressed(string pText)
		{
			if (Hit(sPress != null && pText != null && sPress == pText))
			{
				sPress = null;
				changed = true;
				return true;
			}
			return false;
		}

		static string TextControl(string pKind, Rect pRect, string pText)
		{
			string name = sNextName;
			sNextName = null;
			int index = sTextIndex++;
			Record(pKind, pText, pRect);
			if (Pressed(pText))
			{
				sFocusIndex = index;
				sFocusName = name;
			}
			if (sTyped != null && index == Math.Max(sFocusIndex, 0))
			{
				string typed = sTyped;
				sTyped = null;
				changed |= typed != pText;
				return typed;
			}
			return pText;
		}

		static int Choice(string pKind, Rect pRect, int pSelected, string[] pTexts)
		{
			Control c = Record(pKind, pSelected >= 0 && pSelected < pTexts.Length ? pTexts[pSelected] : string.Empty, pRect);
			c.Options = pTexts;
			int i = sPress == null ? -1 : Array.IndexOf(pTexts, sPress);
			if (Hit(i >= 0))
			{
				sPress = null;
				changed |= i != pSelected;
				return i;
			}
			return pSelected;
		}
		#endregion

		#region Controls
		public static bool Button(Rect pRect, string pText)
		{
			Record("button", pText, pRect);
			return Pressed(pText);
		}

		/// <summary>
		/// pStyle is ignored in this stub, while Unity draws the button with that style.
		/// </summary>
		public static bool Button(Rect pRect, string pText, GUIStyle pStyle)
		{
			return Button(pRect, pText);
		}

		public static bool Button(Rect pRect, Texture pImage)
		{
			return Button(pRect, pImage == null ? string.Empty : pImage.name);
		}

		public static bool Button(Rect pRect, Texture pImage, GUIStyle pStyle)
		{
			return Button(pRect, pImage);
		}

		/// <summary>
		/// This stub treats it as a one-shot Button, true only on the pass after Press, while
		/// Unity's RepeatButton returns true on every frame the button is held down.
		/// </summary>
		public static bool RepeatButton(Rect pRect, string pText, GUIStyle pStyle)
		{
			return Button(pRect, pText);
		}

		public static bool RepeatButton(Rect pRect, Texture pImage, GUIStyle pStyle)
		{
			return Button(pRect, pImage);
		}

		public static void Label(Rect pRect, string pText)
		{
			Record("label", pText, pRect);
		}

		public static void Label(Rect pRect, string pText, GUIStyle pStyle)
		{
			Label(pRect, pText);
		}

		public static void Label(Rect pRect, Texture pImage)
		{
			Record("image", pImage == null ? string.Empty : pImage.name, pRect);
		}

		public static void Box(Rect pRect, string pText)
		{
			Record("box", pText, pRect);
		}

		public static void Box(Rect pRect, string pText, GUIStyle pStyle)
		{
			Box(pRect, pText);
		}

		public static string TextField(Rect pRect, string pText)
		{
			return TextControl("field", pRect, pText);
		}

		public static string TextArea(Rect pRect, string pText)
		{
			return TextControl("area", pRect, pText);
		}

		public static int Toolbar(Rect pRect, int pSelected, string[] pTexts)
		{
			return Choice("toolbar", pRect, pSelected, pTexts);
		}

		/// <summary>
		/// pColumns is ignored in this stub, while Unity lays the options out in that many columns.
		/// </summary>
		public static int SelectionGrid(Rect pRect, int pSelected, string[] pTexts, int pColumns)
		{
			return Choice("grid", pRect, pSelected, pTexts);
		}

		public static int SelectionGrid(Rect pRect, int pSelected, string[] pTexts, int pColumns, GUIStyle pStyle)
		{
			return Choice("grid", pRect, pSelected, pTexts);
		}

		/// <summary>
		/// This stub returns the scroll position unchanged and clips nothing, while Unity returns
		/// the position the user scrolled to.
		/// </summary>
		public static Vector2 BeginScrollView(Rect pPosition, Vector2 pScrollPosition, Rect pViewRect, GUIStyle pHorizontal, GUIStyle pVertical)
		{
			return pScrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void SetNextControlName(string pName)
		{
			sNextName = pName;
		}

		public static void FocusControl(string pName)
		{
			sFocusName = string.IsNullOrEmpty(pName) ? null : pName;
			if (sFocusName == null)
			{
				sFocusIndex = -1;
			}
		}

		public static string GetNameOfFocusedControl()
		{
			return sFocusName ?? string.Empty;
		}
		#endregion
	}
	#endregion

	#region Skin, style, event
	public sealed class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> mStyles = new Dictionary<string, GUIStyle>();

		public Font font { get; internal set; }

		public GUIStyle GetStyle(string pName)
		{
			GUIStyle style;
			if (!mStyles.TryGetValue(pName, out style))
			{
				style = new GUIStyle();
				mStyles[pName] = style;
			}
			return style;
		}
	}

	public sealed class GUIStyle
	{
		public TextAnchor alignment { get; set; }

		public static GUIStyle none { get { return new GUIStyle(); } }

		public static implicit operator GUIStyle(string pName)
		{
			return GUI.skin.GetStyle(pName);
		}
	}

	public sealed class Font : Object
	{
	}

	public enum EventType { Repaint }

	/// <summary>The stand-in runs one OnGUI pass a frame, the Repaint pass.</summary>
	public sealed class Event
	{
		static readonly Event sCurrent = new Event();

		public static Event current { get { return sCurrent; } }
		/// <summary>
		/// Always Repaint in this stub, while Unity also delivers Layout and input events to OnGUI.
		/// </summary>
		public EventType type { get { return EventType.Repaint; } }
	}
	#endregion
}
