// Stand-in for Unity (UnityEngine.UI, UnityEngine.Events and RectTransform): the uGUI types the game's
// scripts touch. They hold values; a button keeps the listeners added to its onClick but never runs
// them, since nothing clicks a uGUI button here.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
		public Vector3 anchoredPosition3D { get; set; }
		public Vector2 anchorMax { get; set; }
		public Vector2 anchorMin { get; set; }
		public Vector2 pivot { get; set; }
		public Vector2 sizeDelta { get; set; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction pCall)
		{
			mListeners.Add(pCall);
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public struct ColorBlock
	{
		public Color disabledColor { get; set; }
		public Color normalColor { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public ColorBlock colors { get; set; }
		public bool interactable { get; set; }
	}

	public class Button : Selectable
	{
		readonly UnityEvent mOnClick = new UnityEvent();

		public UnityEvent onClick { get { return mOnClick; } }
	}

	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; }
	}

	public class Text : Graphic
	{
		public TextAnchor alignment { get; set; }
		public Font font { get; set; }
		public string text { get; set; }
	}

	public class Image : Graphic
	{
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content { get; set; }
	}
}
