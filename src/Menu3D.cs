/*
 * Arranges menu items on a rotating disk of fixed places, filling only the places around the
 * current item; displaced items are hidden under ItemPool. Start optionally merges trial and
 * locked full items, jumps to the user's last game and fills the places. It then follows rotation
 * deltas broadcast by MenuCogWheel. Each time the rotation crosses into a new place, the current
 * item steps by one and the far side of the disk is refilled.
 */
using UnityEngine;


public class Menu3D : FirstScript
{
	#region Consts definition
	public const float ONE_ROUND_DEGREES	= 360.0f;
	#endregion
	#region Member definitions
	public Menu3DItem[]	TrialItems;
	public Menu3DItem[]	Items;
	public Transform[]	ItemPlaces;
	public Transform	ItemPool;
	
	public GameObject[]	DigitPrefabs;
	
	private int		mCurrentItemIndex;
	private Vector3	mCurrentRotation;
	private Vector3 mLastDelta;
	private float		mDegreesPerItem;
	
	private int mItemsCnt;
	private int mPlacesCnt;
	
	private int mMinorHalf;
	#endregion

	#region Properties
	/// <summary>
	/// Truncates the wrapped z rotation divided by the per-place angle. With 8 places that angle is
	/// 45.00125, so z = 100 gives place 2.
	/// </summary>
	private int mCurrentPlaceIndex
	{
		get	{return (int)(mCurrentRotation.z / mDegreesPerItem);	}
	}
	#endregion
	#region Methods
	
	private void Awake()
	{
		mDegreesPerItem = (ONE_ROUND_DEGREES + 0.01f) / ItemPlaces.Length;
					
		mItemsCnt 		= Items.Length;
		mPlacesCnt		= ItemPlaces.Length;

		mMinorHalf = (mItemsCnt / 2) - 1;
	}
	
	private void Start()
	{
		if(Economy.IsTrialVersion)
		{
			Items = PrepareTrialVersionItems(TrialItems, Items);
			mItemsCnt = Items.Length;
		}
		RewindToGameScene(UserManager.CurrentUser.LastGameScene);
		PopulateDiskWithItems();
		
		MenuCogWheel.OnRotationChangedBy += OnRotationChangedBy;
	}
	private Menu3DItem[] PrepareTrialVersionItems(Menu3DItem[] pTrialItems, Menu3DItem[] pFullGameItems)
	{
		// If either array is null, the result is empty. Otherwise the trial items come first,
		// unlocked, followed by every full item, locked.
		Menu3DItem[] all = new Menu3DItem[0];
		if(pTrialItems != null && pFullGameItems != null)
		{
			all = new Menu3DItem[pTrialItems.Length + pFullGameItems.Length];
			for(int i = 0; i < pTrialItems.Length; i++)
			{
				pTrialItems[i].Locked = false;
				all[i] = pTrialItems[i];
			}
			
			for(int i = 0; i < pFullGameItems.Length; i++)
			{
				pFullGameItems[i].Locked = true;
				all[i + pTrialItems.Length] = pFullGameItems[i];
			}
		}
		return all;
	}
	
	private bool RewindToGameScene(string pGameSceneName)
	{
		int game = -1;
		
		for (int i = 0; i < mItemsCnt; i++) 
		{
			if(Items[i].SceneName == pGameSceneName)
			{
				game = i;
				break;
			}	
		}
		// A match at index 0 returns false and leaves mCurrentItemIndex at its default of 0, which
		// is the same position.
		if(game > 0)
		{
			mCurrentItemIndex = game;
			return true;
		}
		return false;
	}
		
	private void PopulateDiskWithItems()
	{
		// Fills four places forward from the current one and four backward, so eight consecutive
		// items surround the current item.
		for (int i = 0; i < 4; i++) 
		{
			PutItemAtPlace(Modulo(mCurrentItemIndex + i, mItemsCnt),Modulo(mCurrentPlaceIndex + i, mPlacesCnt));
		}
		
		for (int i = 1; i <= 4; i++) 
		{
			PutItemAtPlace(Modulo(mCurrentItemIndex - i, mItemsCnt),Modulo(mCurrentPlaceIndex - i, mPlacesCnt));
		}
	}
	
	private void PutItemAtPlace(int pItemIndex, int pPlaceIndex)
	{
		Menu3DItem newItem  = Items[pItemIndex];
		
		// Numbering uses the one-based position in Items. SetNumber ignores later calls, so an
		// item keeps its first number.
		newItem.SetNumber(pItemIndex + 1, DigitPrefabs);
		Transform place 	= ItemPlaces[pPlaceIndex];
		
		Menu3DItem oldItem  = place.GetComponentInChildren<Menu3DItem>();
		DisplaceItem(oldItem);
		
		newItem.Trans.parent = place;
		newItem.Trans.localPosition = Vector3.zero;
		
		
		
		newItem.gameObject.SetActive(true);
	}
	private void DisplaceItem(Menu3DItem pItem)
	{
		if(pItem != null)
		{
			pItem.gameObject.SetActive(false);
			pItem.Trans.parent = ItemPool;
		}
	}


	public void OnRotationChangedBy(Vector3 pDelta)
	{
		int placeBefore = mCurrentPlaceIndex;
		mCurrentRotation += pDelta;

		// A single wrap per call keeps z within 0 to 360, provided one delta stays under a full
		// turn.
		if(mCurrentRotation.z < 0)
		{
			mCurrentRotation.z += ONE_ROUND_DEGREES;
		}
		else if(mCurrentRotation.z >= ONE_ROUND_DEGREES)
		{
			mCurrentRotation.z -= ONE_ROUND_DEGREES;
		}
		
		if(mCurrentPlaceIndex - placeBefore != 0)
		{
			if(pDelta.z > 0)
			{
				mCurrentItemIndex = Modulo(mCurrentItemIndex + 1, mItemsCnt);
				// The new item goes half a turn away from the current place. For example, with 8
				// places and 12 items, after stepping to item 4 at place 2, item 8 is put at place
				// 6.
				PutItemAtPlace(	Modulo(mCurrentItemIndex + mPlacesCnt / 2, mItemsCnt),
		               		Modulo(mCurrentPlaceIndex + mPlacesCnt / 2, mPlacesCnt));
				// After a change of direction, the neighbouring far place is also refilled,
				// because the previous swap was made on the opposite side.
				if(mLastDelta.z <= 0)
				{
					PutItemAtPlace(	Modulo(mCurrentItemIndex - 1 + mPlacesCnt / 2, mItemsCnt),
			               		Modulo(mCurrentPlaceIndex - 1 + mPlacesCnt / 2, mPlacesCnt));
				}
			}
			else
			{
				mCurrentItemIndex = Modulo(mCurrentItemIndex - 1, mItemsCnt);
				PutItemAtPlace(Modulo(mCurrentItemIndex - mPlacesCnt / 2, mItemsCnt),
		                	Modulo(mCurrentPlaceIndex - mPlacesCnt / 2, mPlacesCnt));
				if(mLastDelta.z >= 0)
				{
					PutItemAtPlace(	Modulo(mCurrentItemIndex + 1 - mPlacesCnt / 2, mItemsCnt),
			               		Modulo(mCurrentPlaceIndex + 1 - mPlacesCnt / 2, mPlacesCnt));
				}
			}
			mLastDelta = pDelta;
		}
	}

	private void InstantiateItemsToCome()
	{
	}
		
	private int Modulo(int pNumber, int pMod)
	{
		// Also wraps negative input: Modulo(-1, 8) keeps -1 after the division step and returns -1
		// + 8 = 7, and Modulo(10, 8) returns 2.
		int i = pNumber / pMod;
		pNumber -= i*pMod;
		
		if (pNumber >= pMod) 
		{
			return pNumber - pMod;
		}
		else if(pNumber < 0)
		{
			return pNumber + pMod;
		}
		return pNumber;
	}
	
	private void OnDestroy()
	{
		MenuCogWheel.OnRotationChangedBy -= OnRotationChangedBy;
	}
	#endregion
}
