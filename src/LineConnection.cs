/*
 * Shows a colored line between the two cards of a pair, using one of the prebuilt connection
 * objects, and removes itself once the pair breaks. Live connections are kept in a shared list
 * that the solution display empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineConnection : FirstScript 
{
	protected static LinkedList<LineConnection> sConnections = null;
	public static LinkedList<LineConnection> SConnections {
		get { return sConnections; }
	}
	
	protected bool mReady = false;
	
	protected CardsObject mFirstCard;
	
	protected GameObject mLine;
	
	protected string mColor = string.Empty;
	
	private void Start()
	{
		if(sConnections == null)
		{
			sConnections = new LinkedList<LineConnection>();
		}
		sConnections.AddFirst(this);
	}
	private void Update()
	{
		// UnregisterPair retags the frame "Untagged", which ends this connection. The line is
		// hidden only if it still has this color, since another pair may reuse the same prebuilt
		// line.
		if(mReady && (mFirstCard.MFrame.tag != mColor))
		{
			if(mLine != null && mLine.tag == mColor)
			{
				mLine.SetActive(false);
			}
			Destroy(gameObject);
		}
	}
	public void PrepareLineConnection(CardsObject pFirst)
	{
		transform.parent = CardsGame.INSTANCE.CurrentTask.CurrentSubtask.Proxy.transform;
		if(pFirst.mOnRightSide)
		{
			mFirstCard = pFirst.MSecondOfThePair;
		}
		else
		{
			mFirstCard = pFirst;
		}
		int index = 0;
		int cardSecondOnScreen = 0;
		int connectionIndex = 0;
		// The line is always keyed from the left card. Both indices come from the last character
		// of a grandparent name, which must be a digit; left 1 and right 2 give 3*1+2 = 5.
		string name = mFirstCard.transform.parent.transform.parent.name;
		name = name.Substring(name.Length - 1);
		index = int.Parse(name);
		name = mFirstCard.MSecondOfThePair.transform.parent.transform.parent.name;
		name = name.Substring(name.Length - 1);
		cardSecondOnScreen = int.Parse(name);
		connectionIndex = (3 * index) + cardSecondOnScreen;
		mLine = CardsGame.INSTANCE.ProtoConnections[connectionIndex];
		mColor = mFirstCard.MFrame.tag;
		mLine.tag = mColor;
		mLine.renderer.material = MaterialHolder.INSTANCE.GetColor(mColor);
		mLine.SetActive(true);
		mReady = true;
	}
	
	private void OnDestroy()
	{
		if(mLine != null && mLine.tag == mColor)
		{
			mLine.SetActive(false);
		}
		sConnections.Remove(this);
	}
}
