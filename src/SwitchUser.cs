/*
 * Runs the user selection screen as an image carousel over UserManager's user list. Start sends
 * the app to user creation when no real user exists, and goes straight to the play scene for a
 * single user within the day limit. Otherwise it either opens selection with a repeated spoken
 * prompt or, for a user over the limit, shows a button leading to the user editor. CurrentAction
 * loads the chosen user's scene.
 */
using UnityEngine;
using SmartLocalization;

public class SwitchUser : ImgSelection<User>
{
	#region Member definitions

	/// <summary>
	/// This is static, so every instance shares it. Start resets it unless an early return leaves
	/// the scene first.
	/// </summary>
	private static bool	sSelectionHappening = false;
	public 		GUISkin 	mSkin;
	
	// Helping rectangles
	protected Rect 	mDeleteUserButton;
	protected Rect 	mSelectUserBox;
	protected Rect 	mCreateNewUserButton;



	private bool	mIsDayLimitOver;
	private HangingButton mProlongDayLimit;


	private	string	mDayLimitIsOver;
	private string 	mCreateNewUserStr;
	private string	mRepeatedLine;
	private string	mProlongDayLimitStr;
	

	#endregion
	#region Properties
	public static bool SSelectionHappening
	{
		// A pressed general menu button suspends selection without clearing the stored flag.
		get { return sSelectionHappening && !GeneralGUI.SMenuBtnPressed;}
	}
	#endregion	
	#region Methods
	
	public override void Start()
	{
		App.InGame = true;
		mList = UserManager.SUsers;
		
		mCurrentNode	= mList.First;
		mElementCounter	= mList.Count;
		mImages 		= UserManager.SImages;
		if(!mImages.MIsLoaded)
		{
			mImages.Load();
		}
		if(mElementCounter < 1)
		{
			App.LoadScene("createUser", true);
			return;
		}
		else
			if(mElementCounter == 1 && mCurrentNode.Value.Name == "defaultUser")
		{
			App.LoadScene("createUser", true);
			return;
		}
		else
		if(mElementCounter == 1)
		{
			UserManager.CurrentUser = mList.First.Value;
			if(!UserManager.CurrentUser.IsOverTimeLimit())
			{
				
				SceneManager.RequestToLoad(UserManager.CurrentUser.ReachedPlayScene);
			}
		}
		
		// Selection is shown only while the current user is the default one.
		sSelectionHappening = UserManager.IsCurrentUserDefault();
		App.InGame = !sSelectionHappening;
		
		if(SSelectionHappening)
		{	
			
			mRepeatedLine = "SwitchUser_ChooseYourPicture";
			// Speaks the prompt after one second, then every 17 seconds while this object lives.
			InvokeRepeating("RepeatLine", 1.0f, 17f);
		}
		else
		if(UserManager.CurrentUser.IsOverTimeLimit())
		{
			print("Day limit is over");
			mIsDayLimitOver = true;
			mProlongDayLimitStr = App.Language.GetTextValue("MenuStr_ChangeDayLimit");
			mProlongDayLimit = new HangingButton(10.0f, 2.0f, 33.0f, 8.0f, Singleton<GeneralGUI>.INSTANCE.mRopeImg, Singleton<GeneralGUI>.INSTANCE.mScrollSwipe);
			mRepeatedLine = "General_EndOfDayLimit";
			InvokeRepeating("RepeatLine", 1.0f, 17f);
		}
		else
		{
			
		}
		OnOptionChanged();
		InitRects(4.0f, 25.0f, 1.0f);
		mDayLimitIsOver		= App.Language.GetTextValue("MenuStr_DayLimitIsOver");
		mSelectUserBox 		= GUIManager.RectByPercent(35.0f, 18.0f, 30.0f, 6.0f);
		mCreateNewUserButton	= GUIManager.RectByPercent(73.0f, 2.0f, 25.0f, 6.0f);
		
		mCreateNewUserStr = "+ "+ LanguageManager.Instance.GetTextValue("MenuStr_NewUser");
	}
	

	public void RepeatLine()
	{
		if(mRepeatedLine != null || mRepeatedLine != string.Empty)
		{
			Mouse3D.SpeakS(mRepeatedLine);
		}
	}

	private void OnGUI () 
	{
		if(SSelectionHappening)
		{
			Singleton<GeneralGUI>.INSTANCE.PresetOnGUI();
					
			GUI.Box(Singleton<GeneralGUI>.INSTANCE.mBodyRect, string.Empty);
			GUI.Box(mSelectUserBox, mLabelOfSelected);
	
			ShowImgSelection();

			// Each neighbour is checked only when enough users exist for that slot. The
			// previous-previous slot needs more than 4 users, previous more than 2, next more than
			// 1, and next-next more than 3.
			if(mElementCounter > 4 && mPrevPrevNode.Value.IsOverTimeLimit())
			{
				GUI.Box(mPrevPrevButton, string.Empty, "imgSelection");
			}
			if(mElementCounter > 2 && mPrevNode.Value.IsOverTimeLimit())
			{
				GUI.Box(mPrevButton, string.Empty, "imgSelection");
			}
	
			if(mElementCounter > 0)
			{
				if(mCurrentNode.Value.IsOverTimeLimit())
				{
					GUI.Box(mCurrentButton, mDayLimitIsOver, "imgSelection");
				}
			}
			else
			{
				App.LoadScene("createUser", true);
				return;
			}
			if(mElementCounter > 1 && mNextNode.Value.IsOverTimeLimit())
			{
				GUI.Box(mNextButton, string.Empty, "imgSelection");
			}
			if(mElementCounter > 3 && mNextNextNode.Value.IsOverTimeLimit())
			{
				GUI.Box(mNextNextButton, string.Empty, "imgSelection");
			}
			if(GUI.Button(mCreateNewUserButton, mCreateNewUserStr))
			{
				App.LoadScene("createUser", true);
			}
		}
		else
		{
			Singleton<GeneralGUI>.INSTANCE.PresetOnGUI();
			if(mIsDayLimitOver && mProlongDayLimit.Update(mProlongDayLimitStr))
			{
				App.LoadScene("editUser", false);
			}
		}
	}
	
	public override void CurrentAction()
	{
		// A user over the day limit cannot be chosen, so the tap is ignored.
		if(mCurrentNode.Value.IsOverTimeLimit())
		{
			return;
		}
		UserManager.CurrentUser = mCurrentNode.Value;
		sSelectionHappening = false;
		TouchManager.LockFor(0.1f);
		
		SceneManager.RequestToLoad(UserManager.CurrentUser.ReachedPlayScene);
	}
		
	public override void FillImgFrames()
	{
		mPrevImg  	= mImages.MImages[mPrevNode.Value.ImgName];
		mPrevPrevImg = mImages.MImages[mPrevPrevNode.Value.ImgName];
		mImg 		= mImages.MImages[mCurrentNode.Value.ImgName];
		mNextImg 	= mImages.MImages[mNextNode.Value.ImgName];
		mNextNextImg = mImages.MImages[mNextNextNode.Value.ImgName];
	}
	
	public override void ShiftLeft()
	{
		// Carousel moves are ignored outside selection, including while the menu button is
		// pressed.
		if(SSelectionHappening)
		{
			base.ShiftLeft();
		}
	}
	
	public override void ShiftRight()
	{
		if(SSelectionHappening)
		{
			base.ShiftRight();
		}
	}
	
	public override void OnOptionChanged()
	{
		if(mCurrentNode!=null)
		{	
			// Keeps the box label in step with the selected user's name. Start calls it once
			// before the first draw.
			mLabelOfSelected = mCurrentNode.Value.Name;
		}
	}
	#endregion
}
