/*
 * A touchable paint can that passes its touch events to optional callbacks and keeps the one
 * chosen can in a static field. The chosen can is enlarged by ScaleOnChosen and gets its old scale
 * back when it is deselected.
 */
using UnityEngine;

/// <summary>
/// Color can.
/// </summary>
public class ColorCan : FirstScript, ITouchable
{
	public delegate void CanAction(ColorCan pColorCan);
	
	public static ColorCan ChosenCan;
	
	public float ScaleOnChosen = 1f;
	
	public CanAction OnTouchBeganAction;
	public CanAction OnTouchMovedAction;
	public CanAction OnTouchEndedAction;
	
	public Material ColorMaterial;
	
	private Vector3 mOrigScale;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Each can's Awake clears the shared choice, so a newly loaded scene starts with no can
		// chosen.
		ChosenCan = null;
		mOrigScale = transform.localScale;
	}
	
	public void OnTouchBegan()
	{
		if (OnTouchBeganAction != null)
			OnTouchBeganAction(this);
	}
	public void OnTouchMoved()
	{
		if (OnTouchMovedAction != null)
			OnTouchMovedAction(this);
	}
	public void OnTouchEnded()
	{
		if (OnTouchEndedAction != null)
			OnTouchEndedAction(this);
	}
	
	/// <summary>
	/// Chosens the specified pIsChosen.
	/// </summary>
	/// <param name='pIsChosen'>
	/// P is chosen.
	/// </param>
	public void Chosen(bool pIsChosen)
	{
		if (pIsChosen && ChosenCan != this)
		{
			// The scale is captured again just before enlarging, so deselecting restores the scale
			// from the moment of choosing; e.g. scale 1 with ScaleOnChosen 1.2 becomes 1.2, then 1
			// again.
			mOrigScale = transform.localScale;
			// The previous can takes the deselect branch, because ChosenCan still points to it at
			// this moment.
			if (ChosenCan != null)
				ChosenCan.Chosen(false);
			
			transform.localScale *= ScaleOnChosen;
			ChosenCan = this;
		}
		else if (!pIsChosen && ChosenCan == this)
		{
			transform.localScale = mOrigScale;
			ChosenCan = null;
		}
	}
}
