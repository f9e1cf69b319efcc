/*
 * Lets a player link cards into colored pairs by touching one card and dragging onto a card on the
 * other side. All cards share static state: the pool of free frame colors, the cards picked in the
 * current touch stroke, the color in use and a flag that clears the stroke when the touch ends.
 * OnTouchBegan and OnTouchMoved feed OnTouch, which calls RegisterPair or UnregisterPair. A pair's
 * frames carry its color as their tag, which UnregisterPair reads to return the color to the pool,
 * and each new pair gets a LineConnection.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Games/Cards/Cards Object")]
public class CardsObject : FirstScript, ITouchable
{
	protected GameObject mFrame;
	
	protected CardsObject mSecondOfThePair;
	
	public static string sCurrentColor = string.Empty;
	
	/// <summary>
	/// Colors not held by any pair; RegisterPair takes the first one and removes it, and
	/// UnregisterPair returns it.
	/// </summary>
	protected static List<string> sFrameColors;
	
	protected static List<CardsObject> sSelectedCards;
	
	public bool mOnRightSide;
	
	protected static bool sClear;
	
	public GameObject MFrame {
		get { return mFrame; }
		set { mFrame = value; }
	}
	public CardsObject MSecondOfThePair {
		get { return mSecondOfThePair; }
		set { mSecondOfThePair = value; }
	}
	
	/// <summary>
	/// Every card's Start calls this, so the shared state is reset once per card;
	/// FrameColorsAddOnce keeps the pool at the four colors with no duplicates.
	/// </summary>
	protected void ResetStatic() {
		if (sFrameColors == null) {
			sFrameColors = new List<string>();
		}
		FrameColorsAddOnce("Blue");
		FrameColorsAddOnce("Green");
		FrameColorsAddOnce("Orange");
		FrameColorsAddOnce("Yellow");
		if (sSelectedCards == null) {
			sSelectedCards = new List<CardsObject>();
		} else {
			sSelectedCards.Clear();
		}
		sCurrentColor = string.Empty;
		sClear = false;
	}
	
	private void Start() {
		ResetStatic();
		// The frame is a child tagged "Frame" under the card's grandparent; if several match, the
		// last one found wins.
		foreach (Transform child in transform.parent.transform.parent.GetComponentsInChildren<Transform>()) {
			if (child.tag == "Frame") {
				mFrame = child.gameObject;
			}
		}
		mFrame.renderer.enabled = false;
	}
	private void Update() {
		// OnTouchBegan sets sClear, so the stroke's selection lasts until that touch ends.
		if (sClear && TouchManager.TouchEnded) {
			sClear = false;
			sSelectedCards.Clear();
		}
		// A card still without a partner when the touch ends loses its highlight.
		if (mSecondOfThePair == null && TouchManager.TouchEnded) {
			mFrame.renderer.enabled = false;
		}
	}
	
	public void OnTouch()
	{
		if(MSecondOfThePair != null)
		{
			UnregisterPair(this);
		}
		// The second card in a stroke forms a pair with the first; moving on to a third card
		// undoes the first card's pair instead.
		if(sSelectedCards.Count > 0)
		{
			if(sSelectedCards.Count == 1)
			{
				RegisterPair(this, sSelectedCards[0]);
			}
			else if(sSelectedCards.Count == 2)
			{
				UnregisterPair(sSelectedCards[0]);
			}
		}
		else if(sFrameColors.Count > 0)
		{
			// Starting a stroke shows the next free color, which is the same one RegisterPair
			// takes, since the pool is unchanged until then.
			sCurrentColor = sFrameColors[0];
		}
		sSelectedCards.Add(this);
		mFrame.renderer.enabled = true;
		mFrame.renderer.material = MaterialHolder.INSTANCE.GetColor(sCurrentColor);
	}
	public void OnTouchBegan()
	{
		OnTouch();
		sClear = true;
	}
	public void OnTouchMoved()
	{
		if(sSelectedCards.Count > 0)
		{
			// Only cards on the opposite side from the stroke's first card react; a card with the
			// same frame tag and an already lit frame, such as an existing partner, is ignored.
			if(sSelectedCards[0].mOnRightSide != mOnRightSide)
			{
				if(sSelectedCards[0].MFrame.tag != MFrame.tag)
				{
					if(MSecondOfThePair != null)
					{
						UnregisterPair(this);
					}
					OnTouch();
				}
				else if(!MFrame.renderer.enabled)
				{
					OnTouch();
				}
			}
		}
		else
		{
			OnTouchBegan();
		}
	}
	public void OnTouchEnded()
	{
		
	}
	public void RegisterPair(CardsObject pFirst, CardsObject pSecond)
	{
		// An already lit first frame keeps its color. Otherwise the next pool color is taken, and
		// an empty pool is refilled by Reset on this instance, which also hides its frame, clears
		// its partner and empties the stroke.
		if(!pFirst.MFrame.renderer.enabled)
		{
			if(sFrameColors.Count < 1)
			{
				Reset();
			}
			if(sFrameColors.Count > 0)
			{
				sCurrentColor = sFrameColors[0];
			}
			else
			{
				sCurrentColor = "Blue";
			}
			pSecond.MFrame.renderer.enabled = pFirst.MFrame.renderer.enabled = true;
			pSecond.MFrame.renderer.material = pFirst.MFrame.renderer.material = MaterialHolder.INSTANCE.GetColor(sCurrentColor);
		}
		pSecond.MSecondOfThePair = pFirst;
		pFirst.MSecondOfThePair = pSecond;
		// Tagging both frames with the color ties the pair to its LineConnection, which destroys
		// itself once the left card's frame tag stops matching.
		pFirst.MSecondOfThePair.MFrame.tag = pFirst.MFrame.tag = sCurrentColor;
		GameObject lineConnection = new GameObject();
		lineConnection.name = sCurrentColor + "LineConnection";
		LineConnection script = lineConnection.AddComponent<LineConnection>();
		script.PrepareLineConnection(pFirst);
		sFrameColors.Remove(sCurrentColor);
	}
	public void UnregisterPair(CardsObject pFirst)
	{
		if(pFirst != null)
		{
			if(pFirst.MSecondOfThePair != null)
			{
				pFirst.MSecondOfThePair.MSecondOfThePair = null;
				// The color is read back from the partner's frame tag before both tags are set to
				// "Untagged".
				FrameColorsAddOnce(pFirst.MSecondOfThePair.MFrame.tag);
				pFirst.MSecondOfThePair.MFrame.tag = pFirst.MFrame.tag = "Untagged";
				pFirst.MSecondOfThePair.MFrame.renderer.enabled = false;
			}
			pFirst.MFrame.renderer.enabled = false;
			pFirst.MSecondOfThePair = null;
		}
	}
	protected void FrameColorsAddOnce(string pColorName)
	{
		if(!sFrameColors.Contains(pColorName))
		{
			sFrameColors.Add(pColorName);
		}
	}
	
	public void Reset()
	{
		mFrame.renderer.enabled = false;
		ResetStatic();
		MSecondOfThePair = null;
	}
}
