/*
 * Edits existing profiles one at a time by stepping through UserManager.SUsers, letting the image,
 * gender and daily time limit be changed and saved, or the user deleted. Start builds the same
 * image carousel as the create screen, points mUserNode at the first user and loads it with
 * InitValues. InitValues keeps a second "orig" copy of each value, and IsChanged compares the two
 * so the save button appears only after an edit. UpdateUserProfile writes the edits into the User,
 * saves it and reruns InitValues so both copies match again. OnGUI applies a one-time skin change
 * on its first call, then draws either the form or a pending warning.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EditUser : ImgSelection<string>
{
	public SimpleMainMenu mMainMenu;
	#region PUBLIC
	public Texture2D mNextSignImg;
	public Texture2D mPrevSignImg;
	
	public string mSceneAfterLogin = "meeting";
	#endregion
	
	#region PRIVATE
	/// <summary>
	/// Cursor into UserManager.SUsers; the arrow buttons move it, and each move reloads the form
	/// through InitValues.
	/// </summary>
	private LinkedListNode<User> mUserNode;
	
	private int mGirlBoyInt;
	/// <summary>
	/// Snapshot fields (the orig values) are set only by InitValues and read by IsChanged.
	/// </summary>
	private int mOrigGirlBoyInt;

	private float mTimeLimit;
	
	/// <summary>
	/// Index 0 to 3 into mTimeLimitOptions, derived in InitValues from the user's stored seconds.
	/// </summary>
	private int mTimeLimitChosenOption;
	private int mOrigTimeLimitChosenOption;
	
	private Rect mNextRect;
	private Rect mPrevRect;
	private Rect mUsernameRect;
	private Rect mWarningRect;
	private Rect mBackRect;
	
	private Rect mNameRect;
	private Rect mDayLimitRect;
	private Rect mBirthdayRect;
	private Rect mChooseImageRect;
	private Rect mUsernameTextField;
	private Rect mCreateButton;
	private Rect mGirlBoyToolbar;
	private Rect mDayOfBirthTextField;
	private Rect mTimeLimitRect;
	private Rect mTimeLimitInstructionBox;
	private Rect mDeleteRect;
	
	private string mBackStr;
	private string mSaveProfileStr;
	private string mRegexUserNameStr;
	
	private string mNewProfileStr;
	private string mUserStr;
	private string mNameStr;
	private string mDayLimitStr;
	private string mBirthdayStr;
	private string mDefaultDayOfBirthStr;
	private string mChooseImageStr;
	private string mDeleteStr;
	
	private bool mBirthdayChanged;
	#endregion
	
	#region PRIVATE
	private string mUsername = "user";
	/// <summary>
	/// Initial values that InitValues overwrites whenever a user exists.
	/// </summary>
	private string mDayOfBirth = "13.1.2008";
	private string mOrigDayOfBirth = "13.1.2008";
	
	private string[] mGirlBoy = new string[] {
		"girl",
		"boy"
	};
	
	private string mOrigImgName = "img";
	
	private string[] mTimeLimitOptions = new string[] {
		"15 min",
		"30 min",
		"1 hour",
		"2 hours"
	};
	
	private string mWarningStr = string.Empty;

	/// <summary>
	/// CallOnce waits for the first OnGUI, where it runs after GUI.skin has been set from
	/// mMainMenu.
	/// </summary>
	private bool mCallOnce = true; // Unity quircks - has to be after binding everything
	#endregion
	
	//---------------------------------------------------------
	#region MONOBEHAVIOUR FUNCTION
	
	private void Awake()
	{
		// Keeps the main menu from initializing itself; Start finishes that step at its end, after
		// this screen has set the header text and rects.
		mMainMenu.mInitOnItsOwn = false;
	}
	
	public override void Start ()
	{
		TO.DO++;
		// Switches the language table before InitString reads any text.
		App.Language.ChangeLanguage("cs-CZ");
		App.InGame = false;
		
		InitString();
		InitRects(4.0f,25.0f,1.0f);
		
		mImages = UserManager.SImages;
		if(!mImages.MIsLoaded)
		{
			mImages.Load();
		}
		
		mList = new LinkedList<string>();
		foreach(string im in mImages.MImgNames)
		{
			// AddFirst reverses the image order, the same way as on the create screen.
			mList.AddFirst(im);
		}
		
		mCurrentNode = mList.First;
		mElementCounter = mList.Count;
		
		if(mElementCounter < 1)
		{
			Debug.Log("No image found");
		}
		
		// With no users mUserNode is null and InitValues leaves every field at its initial value.
		mUserNode = UserManager.SUsers.First;
		InitValues();
		OnOptionChanged();

		// Clears the main menu's one-time flag and builds its strings only now, after InitString
		// and InitRects have filled its header.
		mMainMenu.mCallOnce = false;
		mMainMenu.InitStrings();
	}
	
	private void OnGUI()
	{
		GUI.depth = -1;
		GUI.skin = mMainMenu.mSkin;
		GUI.matrix = GUIManager.INSTANCE.responsiveMatrix;

		if(mCallOnce)
		{	CallOnce();
			mCallOnce = false;
		}
		
		if(mWarningStr == string.Empty || mWarningStr == null)
		{	NormalContent();
		}
		else
		{	WarningContent();
		}
	}

	protected virtual void CallOnce()
	{	GUI.skin.GetStyle("sideBoxes").alignment = TextAnchor.UpperCenter;
	}
	
	private void NormalContent()
	{
		
		if(mUserNode != null)
		{	mUsername = mUserNode.Value.Name;
			// Arrows appear only when a neighbour exists; unlike the carousel, the user list does
			// not wrap.
			if(mUserNode.Previous != null)
			{	if(GUI.Button(mPrevRect, mPrevSignImg))
				{	mUserNode = mUserNode.Previous;
					// Reloading discards any unsaved edits to the user being left.
					InitValues();
				}
			}
			
			if(mUserNode.Next != null)
			{	if(GUI.Button(mNextRect, mNextSignImg))
				{	mUserNode = mUserNode.Next;
					InitValues();
				}
			}
		}
		
		//name
		GUI.Box(mUsernameRect,mUsername);
		
		//icons
		GUI.Label(mChooseImageRect,mChooseImageStr);
		ShowImgSelection();
		//girl-boy
		mGirlBoyInt = GUI.Toolbar(mGirlBoyToolbar,mGirlBoyInt,mGirlBoy);
		//day limit
		GUI.Label(mDayLimitRect,mDayLimitStr);
		mTimeLimitChosenOption = GUI.SelectionGrid(mTimeLimitRect,mTimeLimitChosenOption,mTimeLimitOptions,2, (GUIStyle)"selectionGrid");
		
		//save user and go back
		if(IsChanged())
		{	if(GUI.Button(mCreateButton,mSaveProfileStr))
			{	UpdateUserProfile();
			}
		}

		// The cursor moves to a neighbour (previous first) before the deletion, so the form shows
		// a remaining user. When SUsers is empty afterwards, the create-user scene is loaded.
		if(GUI.Button(mDeleteRect,mDeleteStr))
		{	User delUser = mUserNode.Value;
			if(mUserNode.Previous != null)
			{	mUserNode = mUserNode.Previous;
				InitValues();
			}
			else if(mUserNode.Next != null)
			{	mUserNode = mUserNode.Next;
				InitValues();
			}

			UserManager.DeleteUser(delUser);

			UserManager.CurrentUser = UserManager.DefaultUser;

			if(UserManager.SUsers.Count < 1)
				App.LoadScene("createUser", true);
		}
		
		//kick of all focusing, to cancel focus from input, so the input can be filled if
		//any of the change would happen or is was done by accident
		if(GUI.changed && !mBirthdayChanged)
		{	GUI.FocusControl(string.Empty);
		}
	}

	private void WarningContent()
	{
		GUI.Label(mWarningRect,mWarningStr,"message");
		
		if(GUI.Button(mBackRect,mBackStr))
		{	mWarningStr = string.Empty;
		}
	}
	#endregion
	
	//---------------------------------------------------------
	#region IMG SELECTION - override
	public override void CurrentAction()
	{
		
	}
	
	public override void FillImgFrames()
	{
		mPrevImg = mImages.MImages[mPrevNode.Value];
		mPrevPrevImg = mImages.MImages[mPrevPrevNode.Value];
		mImg = mImages.MImages[mCurrentNode.Value];
		mNextImg = mImages.MImages[mNextNode.Value];
		mNextNextImg = mImages.MImages[mNextNextNode.Value];
	}
	
	public override void OnOptionChanged()
	{
		mLabelOfSelected = mNewProfileStr;
	}
	#endregion

	//---------------------------------------------------------
	#region USER DATA INIT
	
	private void InitValues()
	{
		if(mUserNode != null)
		{	mUsername = mUserNode.Value.Name;
			//icons
			mOrigImgName = mUserNode.Value.ImgName;
			// Searches from the head for the user's image; if the name is not found, the loop
			// stops on the last node, IsChanged then sees a difference and the save button shows.
			mCurrentNode = mList.First;
			while(mOrigImgName != mCurrentNode.Value && mCurrentNode.Next != null)
			{	mCurrentNode = mCurrentNode.Next;
			}
			//day of birth
			mOrigDayOfBirth = mDayOfBirth = mUserNode.Value.DayOfBirth.Day
											+ "." + mUserNode.Value.DayOfBirth.Month
											+ "." + mUserNode.Value.DayOfBirth.Year;
			//girl-boy
			if(mUserNode.Value.IsGirl == true)
			{	mGirlBoyInt = 0;
			}
			else
			{	mGirlBoyInt = 1;
			}
			mOrigGirlBoyInt = mGirlBoyInt;
			
			//day Limit
			mOrigTimeLimitChosenOption = mTimeLimitChosenOption = (int)Mathf.Log(mUserNode.Value.TimeLimit / (15.0f * 60.0f), 2.0f);
		}
	}
	
	/// <summary>
	/// The name and birthday fields cannot be edited on this screen, but the birthday text is still
	/// compared with its copy.
	/// </summary>
	private bool IsChanged()
	{
		if(mOrigImgName != mCurrentNode.Value ||
		   mOrigDayOfBirth != mDayOfBirth ||
		   mOrigGirlBoyInt != mGirlBoyInt ||
		   mOrigTimeLimitChosenOption != mTimeLimitChosenOption)
		{	return true;
		}

		return false;
	}
	#endregion
	
	//---------------------------------------------------------
	#region RECT AND STRING INIT
	
	protected override void InitRects(float pLeft = 4.0f, float pTop = 25.0f, float pScale = 1.0f)
	{
		// The carousel is always scaled by 0.8; the main menu's rects are rebuilt first, then its
		// head and body are overridden.
		base.InitRects(pLeft, pTop, 0.8f);
		mMainMenu.InitRects();
		mMainMenu.mHeadRect = GUIManager.RectByPercent(1,1,79,15);
		mMainMenu.mBodyRect = GUIManager.RectByPercent(1,16,79,77);
		
		mNextRect = GUIManager.RectByPercent(61,8,6,6);
		mPrevRect = GUIManager.RectByPercent(14,8,6,6);
		
		mUsernameRect = GUIManager.RectByPercent(20.5f,8,40,6);
		
		mUsernameTextField = GUIManager.RectByPercent(38.0f,13.0f,15.0f,5.0f);
		mGirlBoyToolbar = GUIManager.RectByPercent(31.0f,65,20,5);
		
		mNameRect = GUIManager.RectByPercent(27.1f,13,11.0f,5.0f);
		mChooseImageRect = GUIManager.RectByPercent(29.1f,19.0f,30.5f,6);
		
		mBirthdayRect = GUIManager.RectByPercent(24.2f,71,14,5);
		mDayOfBirthTextField = GUIManager.RectByPercent(38.0f,71f,19.0f,5);
		
		mDayLimitRect = GUIManager.RectByPercent(22.0f,74f,20,5);
		mTimeLimitRect = GUIManager.RectByPercent(38.0f,73f,20f,9f);
		
		mWarningRect = GUIManager.RectByPercent(5.0f,40,70,5);
		mBackRect = GUIManager.RectByPercent(32.0f,55,15,5);
		
		mCreateButton = GUIManager.RectByPercent(31.5f,85.5f,20,5);

		mDeleteRect = GUIManager.RectByPercent(2f, 2f, 18f, 5f);
	}
	
	private void InitString()
	{
		mMainMenu.mHeadStr = App.Language.GetTextValue("MenuStr_EditUser");
		mMainMenu.mBodyHeadlineStr = string.Empty;

		mNewProfileStr = App.Language.GetTextValue("MenuStr_NewProfile");
		mNameStr = App.Language.GetTextValue("MenuStr_Name");
		mUserStr = App.Language.GetTextValue("MenuStr_User");
		// A placeholder built from the user label and the configured user count; NormalContent
		// replaces it with the selected user's name.
		mUsername = mUserStr + Convert.ToString(Config.INSTANCE.MUsersCnt);
		mChooseImageStr = App.Language.GetTextValue("MenuStr_ChooseImage");
		
		mGirlBoy = new string[] {
			App.Language.GetTextValue("MenuStr_Girl"),
			App.Language.GetTextValue("MenuStr_Boy")
		};
		
		mBirthdayStr = App.Language.GetTextValue("MenuStr_Birthday");
		mDefaultDayOfBirthStr = App.Language.GetTextValue("MenuStr_BirthdayDefault");
		mDayLimitStr = App.Language.GetTextValue("MenuStr_DayLimit");
		
		mTimeLimitOptions = new string[] {
			App.Language.GetTextValue("MenuStr_15Min"),
			App.Language.GetTextValue("MenuStr_30Min"),
			App.Language.GetTextValue("MenuStr_1Hour"),
			App.Language.GetTextValue("MenuStr_2Hours")
		};
		
		mRegexUserNameStr = App.Language.GetTextValue("MenuStr_RegexUserName");
		
		mWarningStr = string.Empty;
		
		mBackStr = App.Language.GetTextValue("MenuStr_Back");
		mSaveProfileStr = App.Language.GetTextValue("MenuStr_SaveProfile");

		mDeleteStr = App.Language.GetTextValue("MenuStr_DeleteUser");
	}
	
	public void UpdateUserProfile()
	{
		// Same formula as in CreateUserProfile, e.g. option 3 gives 900 * 8 = 7200 seconds.
		mTimeLimit = 15.0f * 60.0f * Mathf.Pow((float)2, (float)mTimeLimitChosenOption);

		mUserNode.Value.ImgName = mCurrentNode.Value;
		mUserNode.Value.IsGirl = (mGirlBoyInt == 0);
		mUserNode.Value.TimeLimit = mTimeLimit;

		// Only the image, gender and time limit are written before saving; InitValues then resets
		// the snapshot, so IsChanged returns false and the save button disappears.
		mUserNode.Value.SaveUser();
		InitValues();
	}
	#endregion
}
