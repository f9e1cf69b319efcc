/*
 * Runs the new-user profile screen with Unity's immediate-mode GUI, built on the image carousel
 * from ImgSelection. Start sets the localized strings and the layout, shares UserManager's image
 * dictionary and builds the carousel list from its image names. OnGUI then draws on every GUI
 * event, showing either the form or a pending warning depending on mWarningStr. The save button
 * calls CreateUserProfile, which checks the name format, uniqueness and gender choice, then saves
 * the User and puts it at the head of UserManager.SUsers. A failed check sets mWarningStr, which
 * switches the view to the warning until Back clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class CreateUser : ImgSelection<string>
{
	/// <summary>
	/// Supplies the GUI skin and the clear-on-focus text input; Start and OnGUI dereference it, so
	/// it must be set before Start.
	/// </summary>
	public SimpleMainMenu mMainMenu;
	#region PRIVATE
	/// <summary>
	/// Daily time limit in seconds, computed only when a profile is saved.
	/// </summary>
	private float mTimeLimit;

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

	private string mBackStr;
	private string mSaveProfileStr;
	private string mRegexUserNameStr;

	private string mNewProfileStr;
	private string mUserStr;
	private string mNameStr;
	private string mDefaultNameStr;
	private string mDayLimitStr;
	private string mBirthdayStr;
	private string mDefaultDayOfBirthStr;
	private string mChooseImageStr;

	/// <summary>
	/// Filled each frame through the out parameter of TextInputClearOnFocus and read by the focus
	/// check at the end of NormalContent, so typing in the name field keeps its focus.
	/// </summary>
	private bool mNameChanged;
	private bool mBirthdayChanged;
	#endregion

	#region PUBLIC

	public string mSceneAfterLogin = "meeting";
	#endregion

	#region PRIVATE
	private string mUsername = "user";
	private string mDayOfBirth = "d.m.rok";

	/// <summary>
	/// Starts outside the valid indexes 0 (girl) and 1 (boy), so CreateUserProfile refuses to save
	/// until one is picked.
	/// </summary>
	private int mToolbarInt = 2;
	private string[] mGirlBoy = new string[] {
		"girl",
		"boy"
	};

	/// <summary>
	/// Index into mTimeLimitOptions; the default 1 becomes 1800 seconds in CreateUserProfile.
	/// </summary>
	private int mTimeLimitChosenOption = 1;
	private string[] mTimeLimitOptions = new string[] {
		"15 min",
		"30 min",
		"1 hour",
		"2 hours"
	};

	/// <summary>
	/// Non-empty means a validation message is pending; OnGUI shows WarningContent instead of the
	/// form until Back empties it.
	/// </summary>
	private string mWarningStr = string.Empty;
	#endregion

	//---------------------------------------------------------
	#region MONOBEHAVIOUR FUNCTION

	private void Awake()
	{
		App.InGame = false;
	}

	public override void Start ()
	{
		App.InGame = false;

		// InitString must run before OnOptionChanged below, which reads mNewProfileStr.
		InitString();
		InitRects(4.0f,25.0f,1.0f);

		// The dictionary is shared with UserManager and loaded only if nothing has loaded it yet.
		mImages = UserManager.SImages;
		if(!mImages.MIsLoaded)
		{
			mImages.Load();
		}
		
		// AddFirst reverses the order of MImgNames, so the carousel starts on the last name
		// listed.
		mList = new LinkedList<string>();
		foreach(string im in mImages.MImgNames)
		{
			mList.AddFirst(im);
		}
		mCurrentNode = mList.First;
		mElementCounter = mList.Count;
		
		// With no images ShowImgSelection draws nothing, because it checks mElementCounter; only a
		// log entry is written here.
		if(mElementCounter < 1)
		{
			Debug.Log("No image found");
		}

		OnOptionChanged();
	}

	private void OnGUI()
	{
		// A lower depth draws on top, so -1 puts this screen above GUI drawn at depth 0.
		GUI.depth = -1;
		GUI.skin = mMainMenu.mSkin;
		GUI.matrix = GUIManager.INSTANCE.responsiveMatrix;

		// Exactly one view per frame: the form while no warning is pending, otherwise the warning
		// with its Back button.
		if(mWarningStr == string.Empty || mWarningStr == null)
		{	NormalContent();
		}
		else
		{	WarningContent();
		}
	}

	private void NormalContent()
	{
		//name
		GUI.Label(mNameRect,mNameStr);
		// The field starts with the localized prompt mDefaultNameStr (InitString assigns it to
		// mUsername as well); the edited text comes back as the return value.
		mUsername = mMainMenu.TextInputClearOnFocus(mUsernameTextField, mUsername,
		                                            mDefaultNameStr, "username",
		                                            out mNameChanged, false);


		GUI.Label(mChooseImageRect,mChooseImageStr);
		//icons
		ShowImgSelection();
		//girl-boy
		mToolbarInt = GUI.Toolbar(mGirlBoyToolbar,mToolbarInt,mGirlBoy);
		//day limit
		GUI.Label(mDayLimitRect,mDayLimitStr);
		// Two columns lay the four options out as a 2x2 grid; the chosen index is the exponent
		// used in CreateUserProfile.
		mTimeLimitChosenOption = GUI.SelectionGrid(mTimeLimitRect,mTimeLimitChosenOption,mTimeLimitOptions,2,(GUIStyle)"selectionGrid");

		//save user and go back
		if(GUI.Button(mCreateButton,mSaveProfileStr))
		{	User newUser = null;
			// Null means a check failed and mWarningStr is already set, so the next frame shows
			// the warning.
			newUser = CreateUserProfile();
			if(newUser != null)
			{	UserManager.CurrentUser = UserManager.DefaultUser;
				App.LoadScene("switchUser",true);
			}
		}

		//kick of all focusing, to cancel focus from input, so the input can be filled if
		//any of the change would happen or is was done by accident
		if(GUI.changed && !mNameChanged && !mBirthdayChanged)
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

	/// <summary>
	/// Looks up the texture for each of the five visible nodes by image name; ShowImgSelection
	/// calls this right after LinkVisibleNodes has set them. With few images the wrapped neighbours
	/// repeat names.
	/// </summary>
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
		// The caption under the carousel stays the same localized text whatever image is chosen.
		mLabelOfSelected = mNewProfileStr;
	}
	#endregion
	
	//---------------------------------------------------------
	#region RECT AND STRING INIT
	
	protected override void InitRects(float pLeft = 4.0f, float pTop = 25.0f, float pScale = 1.0f)
	{
		// pScale is ignored and 0.8 is always used: the centre square gets side 30*0.8 = 24 and
		// left edge 4 + 31*0.8 = 28.8.
		base.InitRects(pLeft, pTop, 0.8f);

		mNameRect = GUIManager.RectByPercent(23.1f,13.0f,11f,5);
		mUsernameTextField = GUIManager.RectByPercent(34.0f,12.5f,23f,6.5f);
		mGirlBoyToolbar = GUIManager.RectByPercent(31.0f,65f,20,5);

		mChooseImageRect = GUIManager.RectByPercent(29.1f,19f,30.5f,6);
		
		mBirthdayRect = GUIManager.RectByPercent(24.2f,71f,14,5);
		mDayOfBirthTextField = GUIManager.RectByPercent(38.0f,71f,19,5);

		mDayLimitRect = GUIManager.RectByPercent(22.0f,74f,20,5);
		mTimeLimitRect = GUIManager.RectByPercent(38.0f,73f,20f,9f);

		mWarningRect = GUIManager.RectByPercent(5.0f,40,70,5);
		mBackRect = GUIManager.RectByPercent(32.0f,55,15,5);

		mCreateButton = GUIManager.RectByPercent(31.5f,85.5f,20,5);
	}
	
	#endregion

	//---------------------------------------------------------
	#region USER DATA INIT

	private void InitString()
	{
		// Writes the header into the shared main menu and clears its body headline.
		mMainMenu.mHeadStr = App.Language.GetTextValue("MenuStr_NewUser");
		mMainMenu.mBodyHeadlineStr = string.Empty;

		mNewProfileStr = App.Language.GetTextValue("MenuStr_NewProfile");
		mNameStr = App.Language.GetTextValue("MenuStr_Name");
		mUserStr = App.Language.GetTextValue("MenuStr_User");
		mDefaultNameStr = mUsername = App.Language.GetTextValue("MenuStr_EnterUsername");
		mChooseImageStr = App.Language.GetTextValue("MenuStr_ChooseImage");
		
		mGirlBoy = new string[] {
		App.Language.GetTextValue("MenuStr_Girl"),
		App.Language.GetTextValue("MenuStr_Boy")
		};
		
		mBirthdayStr = App.Language.GetTextValue("MenuStr_Birthday");
		mDefaultDayOfBirthStr = mDayOfBirth = App.Language.GetTextValue("MenuStr_BirthdayDefault");
		mDayLimitStr = App.Language.GetTextValue("MenuStr_DayLimit");
		
		mTimeLimitOptions = new string[] {
		App.Language.GetTextValue("MenuStr_15Min"),
		App.Language.GetTextValue("MenuStr_30Min"),
		App.Language.GetTextValue("MenuStr_1Hour"),
		App.Language.GetTextValue("MenuStr_2Hours")
		};
		
		// The username pattern is a localized string, so the accepted name format comes from the
		// language table.
		mRegexUserNameStr = App.Language.GetTextValue("MenuStr_RegexUserName");
		
		// Cleared so the screen opens in form view.
		mWarningStr = string.Empty;
		
		mBackStr = App.Language.GetTextValue("MenuStr_Back");
		mSaveProfileStr = App.Language.GetTextValue("MenuStr_SaveProfile");
	}

	/// <summary>
	/// Checks run in order (name pattern, then free name, then gender), and the first failure sets
	/// mWarningStr and leaves the result null.
	/// </summary>
	public User CreateUserProfile()
	{
		User newUser = null;
		
		//valid user name
		Match matchNewUser = Regex.Match(mUsername,mRegexUserNameStr);
		if(matchNewUser.Success)
		{//user does not exist
			// A null from GetUser means no stored user has this name; the literal name
			// "defaultUser" is refused as well.
			if(UserManager.GetUser(mUsername) == null && mUsername != "defaultUser")
			{//girl or boy defined
				if(mToolbarInt == 0 || mToolbarInt == 1)
				{	DateTime now = DateTime.UtcNow;
					// 900 seconds doubled per option index: 0, 1, 2 and 3 give 900, 1800, 3600 and
					// 7200; for example, option 2 gives 900 * 4 = 3600.
					mTimeLimit = 15.0f * 60.0f * Mathf.Pow((float)2,(float)mTimeLimitChosenOption);
					// Passes the name, the carousel's current image name, whether index 0 (girl)
					// was picked, the current UTC time and the limit in seconds.
					newUser = new User(mUsername,mCurrentNode.Value,mToolbarInt == 0,now,mTimeLimit);

					if(Economy.IsTrialVersion == true)
						(newUser as User).ReachedPlayScene = PlaySceneType.JourneyThereTrial;

					(newUser as User).SaveUser();
					
					// Added at the head of the shared list, which EditUser starts from.
					UserManager.SUsers.AddFirst(newUser as User);
				}
				else
				{	mWarningStr = App.Language.GetTextValue("MenuStr_NoSexSelected");
				}
			}
			else
			{	mWarningStr = App.Language.GetTextValue("MenuStr_UsernameExists");
			}
		}
		else
		{	mWarningStr = App.Language.GetTextValue("MenuStr_WrongFormatOfName");
		}

		return newUser as User;
	}
	#endregion
}
