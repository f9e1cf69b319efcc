/*
 * Sets up a round of three picture pairs, with one picture of each pair on each side, and
 * evaluates it once every card is linked. A pair's two cards share the parent tag "Photo" plus the
 * pair number, so a link is correct when both ends carry the same tag. When a solution is shown,
 * all lines and links are removed and each right card is linked to its tagged partner.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class PairCardsSubtask : CardsSubtask
{
	public const int NUMBER_OF_PAIRS = 3;
	
	public PairCardsSubtask()
	{
		mSubtaskType = SubtaskType.PairCardsSubtask;
	}

	protected override void ReplaceProxies ()
	{
		mCards = GameObject.FindGameObjectsWithTag("ResGalleryObject");
		if(mCards != null)
		{
			int numberOfRes = mCards.Length;
			int numberOfLeftCanvas = 0;
			int numberOfRightCanvas = 0;
			GameObject[] leftCanvases = new GameObject[NUMBER_OF_PAIRS];
			GameObject[] rightCanvases = new GameObject[NUMBER_OF_PAIRS];
			int[] leftCanvasesPermutation = Rand.Permutation(NUMBER_OF_PAIRS);
			int[] rightCanvasesPermutation;
			// Redraws the right permutation while it equals the left one: with left [2,0,1], a
			// right [2,0,1] is rejected and [2,1,0] accepted. The flag drops to false only on a
			// difference, so the loop stops then.
			bool permutationOk = true;
			do
			{
				rightCanvasesPermutation = Rand.Permutation(NUMBER_OF_PAIRS);
				for(int index=0; index<NUMBER_OF_PAIRS; ++index)
				{
					if(leftCanvasesPermutation[index] != rightCanvasesPermutation[index])
					{
						permutationOk = false;
						break;
					}
				}
			}while(permutationOk);
			for(int i=0; i<numberOfRes; ++i)
			{
				// The side is read from the grandparent tag; each array holds three cards.
				if(mCards[i].transform.parent.transform.parent.tag == "Left")
				{
					// Each array is filled in the order cards are found.
					leftCanvases[numberOfLeftCanvas] = mCards[i];
					numberOfLeftCanvas++;
				}
				else
				{
					rightCanvases[numberOfRightCanvas] = mCards[i];
					numberOfRightCanvas++;
				}
				AttachScript(mCards[i]);
			}
			Texture2D[] texturePair = null;
			for(int i=0; i<NUMBER_OF_PAIRS; ++i)
			{
				// Each pair draws a fresh folder, with texture 0 going left and texture 1 going
				// right, both tagged "Photo" + i.
				texturePair = GetPairOfTextures();
				leftCanvases[leftCanvasesPermutation[i]].renderer.material.mainTexture = texturePair[0];
				leftCanvases[leftCanvasesPermutation[i]].transform.parent.tag = "Photo" + i;
				AddInfo("leftCard" + i, texturePair[0].name);
				rightCanvases[rightCanvasesPermutation[i]].renderer.material.mainTexture = texturePair[1];
				rightCanvases[rightCanvasesPermutation[i]].transform.parent.tag = "Photo" + i;
				rightCanvases[rightCanvasesPermutation[i]].GetComponent<CardsObject>().mOnRightSide = true;
				AddInfo("rightCard" + i, texturePair[1].name);
			}
		}
	}

	protected override bool IsPreparedForEvaluation ()
	{
		foreach(GameObject card in mCards)
		{
			// Any card, on either side, without a partner means the board is not finished.
			if(card.GetComponent<CardsObject>().MSecondOfThePair == null)
			{
				return false;
			}
		}
		return true;
	}

	public override void Evaluate ()
	{
		if(IsPreparedForEvaluation())
		{
			TouchManager.AllowedToTouch = false;
			bool correct = true;
			int i = 0;
			foreach(GameObject card in mCards)
			{
				CardsObject cardsObject = card.GetComponent<CardsObject>();
				// Only right cards are counted, so each pair is scored once; i numbers them in
				// mCards order.
				if(cardsObject.mOnRightSide)
				{
					IncreasePlayed();
					AddInfo("chosenLeftOfPair" + i, cardsObject.MSecondOfThePair.renderer.material.mainTexture.name);
					AddInfo("chosenRightOfPair" + i, cardsObject.renderer.material.mainTexture.name);
					// All three must match for a correct round, but each matching one still counts
					// as successful.
					if(cardsObject.MSecondOfThePair.transform.parent.tag != card.transform.parent.tag)
					{
						correct = false;
					}
					else
					{
						IncreaseSuccessful();
					}
					++i;
				}
			}
			if(!correct)
			{
				FinishedIncorrectly();	
			}
			else
			{
				FinishedCorrectly();
			}
		}
		else
		{
			AudioManager.INSTANCE.AddAudio("CardsGame_PairTask_Instruction", new List<IAudioObserver>{MouseMouth.INSTANCE}, true);
		}
	}

	public override void ShowSolution (int pSolution)
	{
		AudioManager.INSTANCE.AddAudio("Games_DisapprovingHmm", new List<IAudioObserver>{MouseMouth.INSTANCE});
		AudioManager.INSTANCE.AddAudio("Games_Solution_ItShouldBeLikeThis", new List<IAudioObserver>{MouseMouth.INSTANCE, this});
	}
	
	public override void NotifyOnAudioPlay (AudioBox pAudioBox)
	{
		if(pAudioBox.Name == "Games_Solution_ItShouldBeLikeThis")
		{
			// Each connection is removed from the list before Destroy because Destroy is deferred,
			// so OnDestroy would not shrink the list within this loop.
			while(LineConnection.SConnections.Count > 0)
			{
				LineConnection destinedForDestruction = LineConnection.SConnections.First.Value;
				LineConnection.SConnections.Remove(destinedForDestruction);
				Destroy(destinedForDestruction.gameObject);
			}
			// All pairs are broken first so every color is back in the pool before re-linking.
			for(int i=0; i<mCards.Length; ++i)
			{
				CardsObject chosenScript = mCards[i].GetComponent<CardsObject>();
				if(chosenScript.mOnRightSide)
				{
					chosenScript.UnregisterPair(chosenScript);
				}
			}
			for(int i=0; i<mCards.Length; ++i)
			{
				CardsObject chosenScript = mCards[i].GetComponent<CardsObject>();
				if(chosenScript.mOnRightSide)
				{
					for(int j=0; j<mCards.Length; ++j)
					{
						// Each "Photo" tag is used once per side, so the only other card with this
						// tag is the right card's partner.
						if(i != j && mCards[i].transform.parent.tag == mCards[j].transform.parent.tag)
						{
							CardsObject cardScript = mCards[j].GetComponent<CardsObject>();
							chosenScript.RegisterPair(chosenScript, cardScript);
						}
					}
				}
			}
			WaitToNotifyTaskOnEnd(2f,3f,1.0f);
		}
	}
}
