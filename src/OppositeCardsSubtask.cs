/*
 * Sets up one opposites round: one left card and three right cards, where one right card shows the
 * counterpart of the left picture and the other two show pictures from unrelated pairs. The
 * matching cards share the parent tag "Photo0", and Evaluate passes when the left card is linked
 * to the right card with that tag. An exemplar instance is used for the demonstration; it skips
 * evaluation and is paired by the task's audio callback. When a solution is shown,
 * NotifyOnAudioPlay removes all lines and links the correct pair.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class OppositeCardsSubtask : CardsSubtask
{
	public const int CANVASES_ON_RIGHT = 3;
	
	public string[] ContextOfPairPaths;
	
	private bool mIsExemplar = false;
	
	private GameObject mCardOnRight;
	[XmlIgnore()]
	public GameObject MCardOnRight {
		get { return mCardOnRight; }
		set { mCardOnRight = value; }
	}
	
	private GameObject mCardOnLeft;
	[XmlIgnore()]
	public GameObject CardOnLeft {
		get { return mCardOnLeft; }
		set { mCardOnLeft = value; }
	}
	
	/// <summary>
	/// The exemplar uses one fixed opposite pair and two fixed context folders.
	/// </summary>
	public OppositeCardsSubtask(bool pIsExemplar)
	{
		mSubtaskType = SubtaskType.OppositeCardsSubtask;
		mIsExemplar = pIsExemplar;
		ObjPaths = new string[]
		{
			"cards/opposite/coldHot"
		};
		ContextOfPairPaths = new string[]
		{
			"cards/opposite/youngOld",
			"cards/opposite/dirtyClean"
		};
	}
	/// <summary>
	/// Leaves ObjPaths and ContextOfPairPaths unset.
	/// </summary>
	public OppositeCardsSubtask()
	{
		mSubtaskType = SubtaskType.OppositeCardsSubtask;
	}
	
	protected Texture2D[] GetContextOfPair()
	{
		int numberOfPaths = ContextOfPairPaths.Length;
		Texture2D[] result = new Texture2D[numberOfPaths];
		// Only the order of the result is random; path p always yields its texture at p % 2. With
		// permutation [1,0], result[0] is the texture at index 1 of path 1 and result[1] the
		// texture at index 0 of path 0.
		int[] permutation = Rand.Permutation(numberOfPaths);
		for(int index=0; index<numberOfPaths; ++index)
		{
			result[index] = Resources.LoadAll<Texture2D>(ContextOfPairPaths[permutation[index]])[permutation[index] % 2];
		}
		return result;
	}
	
	protected override void ReplaceProxies ()
	{
		mCards = GameObject.FindGameObjectsWithTag("ResGalleryObject");
		if(mCards != null)
		{
			int numberOfRes = mCards.Length;
			int numberOfLeftCanvas = 0;
			int numberOfRightCanvas = 0;
			CardOnLeft = null;
			GameObject[] rightCanvases = new GameObject[CANVASES_ON_RIGHT];
			// permutation[0] picks which right canvas gets the matching card; the other two get
			// context pictures.
			int[] permutation = Rand.Permutation(CANVASES_ON_RIGHT);
			for(int i=0; i<numberOfRes; ++i)
			{
				// The side is read from the grandparent's tag, while the "Photo" tags go on the
				// parent; rightCanvases has room for three cards.
				if(mCards[i].transform.parent.transform.parent.tag == "Left")
				{
					CardOnLeft = mCards[i];
					// Only the right counter indexes an array.
					numberOfLeftCanvas++;
				}
				else
				{
					rightCanvases[numberOfRightCanvas] = mCards[i];
					numberOfRightCanvas++;
				}
				AttachScript(mCards[i]);
			}
			Texture2D[] texturePair = GetPairOfTextures();
			Texture2D[] contextPair = GetContextOfPair();
			int contextIndex = 0;
			// Mathf.Abs(rand - 1) turns 0 into 1 and 1 into 0, so the right card gets the other
			// texture of the pair.
			int rand = Rand.Int(0,2);
			CardOnLeft.renderer.material.mainTexture = texturePair[rand];
			CardOnLeft.name = texturePair[rand].name;
			AddInfo("leftCard", CardOnLeft.name);
			// The left card and the matching right card both get "Photo0"; the context cards get
			// "Photo1" and "Photo2".
			CardOnLeft.transform.parent.tag = "Photo" + 0;
			for(int i=0; i<CANVASES_ON_RIGHT; ++i)
			{
				if(i == 0)
				{
					rightCanvases[permutation[i]].renderer.material.mainTexture = texturePair[Mathf.Abs(rand - 1)];
					MCardOnRight = rightCanvases[permutation[i]];
					MCardOnRight.name = texturePair[Mathf.Abs(rand - 1)].name;
					AddInfo("rightCard", MCardOnRight.name);
				}
				else
				{
					rightCanvases[permutation[i]].renderer.material.mainTexture = contextPair[contextIndex];
					AddInfo("contextCard" + contextIndex, contextPair[contextIndex].name);
					++contextIndex;
				}
				rightCanvases[permutation[i]].transform.parent.tag = "Photo" + i;
				rightCanvases[permutation[i]].GetComponent<CardsObject>().mOnRightSide = true;
			}
		}
		// For the exemplar, if the right card received the texture named "hot", the two textures
		// swap places; the objects' names and the info already added are not swapped.
		if(mIsExemplar && MCardOnRight.name == "hot")
		{
			Texture swap = MCardOnRight.renderer.material.mainTexture;
			MCardOnRight.renderer.material.mainTexture = CardOnLeft.renderer.material.mainTexture;
			CardOnLeft.renderer.material.mainTexture = swap;
		}
	}

	protected override bool IsPreparedForEvaluation ()
	{
		// Only the left card needs a partner, since its link decides the round.
		if(CardOnLeft == null || CardOnLeft.GetComponent<CardsObject>().MSecondOfThePair == null)
		{
			return false;
		}
		return true;
	}

	public override void Evaluate ()
	{
		if(mIsExemplar)
		{
			return;
		}
		else if(IsPreparedForEvaluation())
		{
			TouchManager.AllowedToTouch = false;
			IncreasePlayed();
			CardsObject cardOnLeftScript = CardOnLeft.GetComponent<CardsObject>();
			AddInfo("chosenLeft", CardOnLeft.renderer.material.mainTexture.name);
			AddInfo("chosenRight", cardOnLeftScript.MSecondOfThePair.renderer.material.mainTexture.name);
			// Correct only when both cards carry the same parent tag, which ReplaceProxies gave
			// only to the matching pair.
			if(cardOnLeftScript.MSecondOfThePair.transform.parent.tag != CardOnLeft.transform.parent.tag)
			{
				FinishedIncorrectly();	
			}
			else
			{
				IncreaseSuccessful();
				FinishedCorrectly();
			}
		}
		else
		{
			// Until the left card is linked, the instruction is replayed instead.
			AudioManager.INSTANCE.AddAudio("CardsGame_PairTask_Instruction", new List<IAudioObserver>{MouseMouth.INSTANCE}, true);
		}
	}

	public override void ShowSolution (int pSolution)
	{
		AudioManager.INSTANCE.AddAudio("Games_DisapprovingHmm", new List<IAudioObserver>{MouseMouth.INSTANCE});
		AudioManager.INSTANCE.AddAudio("Games_Solution_ItShouldBeLikeThis3", new List<IAudioObserver>{MouseMouth.INSTANCE, this});
	}
	
	public override void NotifyOnAudioPlay (AudioBox pAudioBox)
	{
		if(pAudioBox.Name == "Games_Solution_ItShouldBeLikeThis3")
		{
			// Each connection is removed from the list before Destroy because Destroy takes effect
			// later in the frame; leaving removal to OnDestroy would keep this loop running.
			while(LineConnection.SConnections.Count > 0)
			{
				LineConnection destinedForDestruction = LineConnection.SConnections.First.Value;
				LineConnection.SConnections.Remove(destinedForDestruction);
				Destroy(destinedForDestruction.gameObject);
			}
			CardsObject chosenScript = CardOnLeft.GetComponent<CardsObject>();
			// Unpairing hides both frames and returns the color to the pool, so RegisterPair below
			// takes a color from the pool and lights both frames again.
			chosenScript.UnregisterPair(chosenScript);
			for(int i=0; i<mCards.Length; ++i)
			{
				CardsObject cardScript = mCards[i].GetComponent<CardsObject>();
				// Only the right card tagged like the left card, "Photo0", matches.
				if(cardScript.mOnRightSide && cardScript.transform.parent.tag == CardOnLeft.transform.parent.tag)
				{
					cardScript.RegisterPair(cardScript, chosenScript);
				}
			}
			WaitToNotifyTaskOnEnd(2f,3f,1.0f);
		}
	}
	
	public override void Destroy ()
	{
		// Restores frame tags like the base Destroy, but only for the left card and its partner,
		// checking each reference for null first.
		if(CardOnLeft != null)
		{
			CardsObject cardScript = CardOnLeft.GetComponent<CardsObject>();
			if(cardScript != null && cardScript.MFrame != null)
			{
				cardScript.MFrame.tag = "Frame";
				if(cardScript.MSecondOfThePair != null && cardScript.MSecondOfThePair.MFrame != null)
				{
					cardScript.MSecondOfThePair.MFrame.tag = "Frame";
				}
			}
		}
		if(Proxy != null)
		{
			DestroyImmediate(Proxy.gameObject);
		}
	}
}
