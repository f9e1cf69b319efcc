/*
 * Base for card-pairing subtasks: Start enables touch and lets the subclass's ReplaceProxies lay
 * out the cards and textures, and the finish methods adjust skill, give feedback and end after a
 * delay. When a solution is to be shown, ending is left to the subclass's audio callback. Destroy
 * restores frame tags before removing the board.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class CardsSubtask : ReplacingSubtask 
{
	public string[] ObjPaths;
	
	protected GameObject[] mCards;
	
	protected List<string> mNotUsedPaths;
	
	protected string mChosenPath;
	
	public override void Start ()
	{
		TouchManager.AllowedToTouch = true;
		RestartStats();
		ReplaceProxies();
	}
	public override void Reset ()
	{
		base.Reset ();
	}
	
	public override void FinishedCorrectly ()
	{
		Finished();
		IncreaseSkill();
		FeedbackManager.INSTANCE.PositiveFeedback();
		End();
	}
	
	public override void FinishedIncorrectly ()
	{
		Finished();
		DecreaseSkill();
		if(Preferences.INSTANCE.showSolution)
		{
			ShowSolution(0);
		}
		else
		{
			FeedbackManager.INSTANCE.NegativeFeedback();
			TouchManager.AllowedToTouch = true;
			End();
		}
	}
	
	public override void End ()
	{
		base.End ();
		TouchManager.AllowedToTouch = false;
		WaitToNotifyTaskOnEnd(2f,3f,1.0f);
	}

	public override void Destroy () 
	{
		foreach(GameObject card in mCards)
		{
			CardsObject cardsObject = card.GetComponent<CardsObject>();
			// Frame tags are restored to "Frame" so the next board's Start finds them again; an
			// unpaired card has no partner frame to restore.
			cardsObject.MFrame.tag = "Frame";
			if(cardsObject.MSecondOfThePair != null)
			{
				cardsObject.MSecondOfThePair.MFrame.tag = "Frame";
			}
		}
		DestroyImmediate(Proxy.gameObject);
	}
	
	public virtual void PrepareFreshObject()
	{
		// Paths are drawn at random without repeats; the list is refilled from ObjPaths once every
		// path has been used, and an empty ObjPaths leaves mChosenPath unchanged.
		if(mNotUsedPaths == null || mNotUsedPaths.Count < 1)
		{
			mNotUsedPaths = new List<string>();
			for(int i=0; i<ObjPaths.Length; ++i)
			{
				mNotUsedPaths.Add(ObjPaths[i]);
			}
		}
		if(mNotUsedPaths.Count > 0)
		{
			int index = Rand.Int(0, mNotUsedPaths.Count);
			mChosenPath = mNotUsedPaths[index];
			mNotUsedPaths.Remove(mChosenPath);
		}
	}
	
	public virtual void AttachScript(GameObject pGO)
	{
		CardsObject cardsObject = pGO.GetComponent<CardsObject>();
		if(cardsObject != null)
		{
			// A reused card is reset, which also resets the state shared by all cards.
			cardsObject.Reset();
		}
		else
		{
			pGO.AddComponent<CardsObject>();
		}
	}
	
	protected Texture2D[] GetPairOfTextures()
	{
		PrepareFreshObject();
		// Callers read entries 0 and 1, so each folder must hold at least two textures.
		return Resources.LoadAll<Texture2D>(mChosenPath);
	}

	protected virtual bool IsPreparedForEvaluation()
	{
		return true;
	}
}
