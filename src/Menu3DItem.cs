/*
 * Represents one disk entry that switches between locked and unlocked visuals, shows its number
 * with digit prefabs, and opens its scene on touch release. A touch counts only if it began on the
 * item and the item sits inside a trigger tagged green. On a locked trial item, touching also
 * fires the main scene's buy button.
 */
using UnityEngine;


public class Menu3DItem : FirstScript, ITouchable
{
	#region Member definitions
	protected bool 		mIsNumbered;
	protected bool		mInActiveArea;
	protected bool      mTouchStartedHere;
	protected Transform	mTrans;
	
	public Transform 	OneDigit;
	public Transform	TwoDigitFirst;
	public Transform	TwoDigitSecond;
	
	public	GameObject	UnlockedVersion;
	public 	GameObject	LockedVersion;
	
	public string 	SceneName = "main";
	public bool		mLocked = true;
	#endregion
	
	#region Properties
	public	bool Locked
	{
		get{return mLocked;}
		set
		{
			UnlockedVersion.SetActive(!value);
			LockedVersion.SetActive(value);
			mLocked = value;
		}
	}		
	public Transform Trans
	{
		get
		{
			if(mTrans == null)
			{
				mTrans = transform;
			}
			return mTrans;
		}
	}
	#endregion



	#region Methods
	private void Awake()
	{
		// Reapplies the serialized flag through the property so the visible version matches it
		// from the start.
		Locked = mLocked;
		mInActiveArea = false;
	}
	
	private void Update()
	{
		// Forgets a touch that began here once no touch remains.
		if(mTouchStartedHere && !TouchManager.IsTouched)
		{
			mTouchStartedHere = false;
		}
	}
	
	public virtual void OnTouchBegan()
	{
		if(!App.Paused)
		{
			mTouchStartedHere = true;
		}
		if(Locked && Economy.IsTrialVersion && Singleton<TheMainScene>.INSTANCE.BuyContentButton != null)
		{
			Singleton<TheMainScene>.INSTANCE.BuyContentButton.ArtificialTouch();
		}
	}
	
	public virtual void OnTouchMoved()
	{
	}

	public virtual void OnTouchEnded()
	{
		if(!App.Paused && mInActiveArea && mTouchStartedHere)
		{
			if(!Locked)
			{
				mTouchStartedHere = false;
				App.LoadScene(SceneName, true);
			}
			else
			if(!PersistentSingleton<AudioManager>.INSTANCE.IsPlaying)
			{
				Mouse3D.SpeakS("MainScene_LockedGame");
			}
		}

	}
	
	private void OnTriggerStay(Collider pOther)
	{
		if(pOther.tag == "green")
		{
			mInActiveArea = true;
		}
	}
	
	private void OnTriggerExit(Collider pOther)
	{
		if(pOther.tag == "green")
		{
			mInActiveArea = false;
		}
	}
	
	public void SetNumber(int pNumber, GameObject[] pNumberPrefabs)
	{
		if(!mIsNumbered)
		{
			// Digit prefabs are indexed by value: 7 uses prefab 7 in OneDigit, and 23 puts prefab
			// 3 in TwoDigitSecond and prefab 2 in TwoDigitFirst. A value of 100 or more shows
			// nothing but still marks the item as numbered.
			if (pNumber < 10) 
			{
				InstantiateNumber(pNumberPrefabs[pNumber], OneDigit);
			}
			else 
				if (pNumber < 100)
			{
				int ones = pNumber % 10;
				InstantiateNumber(pNumberPrefabs[ones], TwoDigitSecond);
				
				int tens = pNumber / 10;
				InstantiateNumber(pNumberPrefabs[tens], TwoDigitFirst);

			}
			mIsNumbered = true;
		}
	}
	
	private void InstantiateNumber(GameObject pPrefab, Transform pPlace)
	{
		GameObject go 	= Instantiate(pPrefab) as GameObject;
		Transform trans  = go.transform;
		trans.parent	= pPlace;
		trans.localPosition = Vector3.zero;
		go.SetActive(true);
	}
	#endregion
}
