/*
 * Draws the in-game overlay: a row of hanging buttons (menu, previous scene, pause/play, next
 * scene, repeat) during play, and a full-screen menu when it is opened. The static SMenuBtnPressed
 * property ties the menu to the game state: setting it marks the app as out of game and pauses,
 * and clearing it resumes. The Android menu key and the hanging Menu button set it, and the menu's
 * top button clears it. InitRects creates the buttons OnGUI draws. OnLoadedScene decides from
 * SceneManager whether the previous and next scene buttons are shown.
 */
using UnityEngine;

public class GeneralGUI : MainMenuPattern<GeneralGUI>
{
	public Texture2D mRopeImg;
	public Texture2D mPrevImg;
	public Texture2D mNextImg;
	public Texture2D mPauseImg;
	public Texture2D mPlayImg;
	public Texture2D mRepeatImg;
	
	//hanging buttons
	private HangingButton mMenu;
	private HangingButton mPrevScene;
	private HangingButton mNextScene;
	private HangingButton mPause;
	private HangingButton mRepeat;

	/// <summary>
	/// The setter acts only on a real change, so repeated sets with the same value do not pause or
	/// resume again.
	/// </summary>
	private static bool sMenuBtnPressed;
	public static bool SMenuBtnPressed 
	{
		get { return sMenuBtnPressed; }
		set
		{
			if(value != sMenuBtnPressed)
			{
				if(value == true)
				{	App.InGame = false;
					App.Pause();
				}
				else
				{	App.InGame = true;
					App.Resume();
				}
			}
			sMenuBtnPressed = value;
		}
	}

	/// <summary>
	/// A static switch that hides the previous, pause and next buttons while menu and repeat stay
	/// visible.
	/// </summary>
	public static bool ExtraVisible = true;

	//---------------------------------------------------------
	#region PRIVATE VAR GUI
	private string mMenuStr;

	private bool mPrevSceneExists;
	private bool mNextSceneExists;
	#endregion
	
	//---------------------------------------------------------
	#region FUNCTION GUI

	protected override void Awake()
	{	sMenuBtnPressed = false;
	}

	public override void Start()
	{	base.Start();
	}

	private void Update()
	{
		// GetKey stays true every frame while the key is held; the setter turns the repeats into
		// no-ops.
		if(Input.GetKey(KeyCode.Menu) && Application.platform == RuntimePlatform.Android)
		{	SMenuBtnPressed = true;
		}
	}
	
	public override void OnGUI()
	{
		PresetOnGUI();
		
		// An open menu takes precedence over gameplay buttons; the body rect runs from -10 to 110
		// percent, past every screen edge.
		if(SMenuBtnPressed)
		{	GUI.Box(mBodyRect, string.Empty);
			Menu();
		}
		else if(App.InGame)
		{	
			// Reloads the current level by its name.
			if(mRepeat.Update(mRepeatImg))
			{	App.LoadScene(Application.loadedLevelName, true);
			}
			
			if(mMenu.Update(mMenuStr))
			{	SMenuBtnPressed = true;
			}

			if(ExtraVisible == true && App.InGame == true)
			{
				// The && chain calls Update, which draws the button, only when a previous scene
				// exists.
				if(mPrevSceneExists && mPrevScene.Update(mPrevImg) && SceneManager.ThePlayScene != null)
				{	SceneManager.ThePlayScene.GoToPrevScene();
				}

				// One slot toggles: it shows the play icon while paused and the pause icon
				// otherwise.
				if(App.SPaused)
				{	if(mPause.Update(mPlayImg))
					{	App.Resume();
					}
				}
				else
				{	if(mPause.Update(mPauseImg))
					{	App.Pause();
					}
				}

				if(mNextSceneExists && mNextScene.Update(mNextImg) && SceneManager.ThePlayScene != null)
				{	SceneManager.ThePlayScene.GoToNextScene();
				}
			}
		}
	}
	
	public void PresetOnGUI()
	{
		GUI.depth = -1;
		GUI.skin = mSkin;
		GUI.matrix = GUIManager.INSTANCE.responsiveMatrix;
	}
	
	protected override void Menu()
	{
		if(GUI.Button(mTopBtn, mTopBtnStr))
		{
			SMenuBtnPressed = false;
		}

		if (UserManager.SUsers.Count > 0)
		if(GUI.Button(mMenuBtn[6], "Děj odznovu"))
			App.LoadScene(SceneManager.FirstStoryScene, false);

		CoreMenu();
	}
	
	//---------------------------------------------------------
	
	public override void InitStrings()
	{
		base.InitStrings();
		
		mMenuStr = "Menu";
		// The first menu entry switches user when more than one user exists; otherwise it goes
		// back to the start.
		if(UserManager.SUsers.Count > 1)
		{	mMenuBtnStr[0] = App.Language.GetTextValue("MenuStr_SwitchUser");
		}
		else
		{	mMenuBtnStr[0] = App.Language.GetTextValue("MenuStr_ToStart");
		}
	}

	public override void InitRects()
	{
		mLastGUImatrix = GUIManager.INSTANCE.responsiveMatrix;

		//---------------
		// Hangin buttons
		mMenu = new HangingButton(87.0f,2.0f,12.0f,8.0f,mRopeImg, mScrollSwipe);
		
		mPrevScene = new HangingButton(60.0f,2.0f,5.0f,8.0f,mRopeImg, mScrollSwipe);
		mPause = new HangingButton(67.0f,2.0f,4.0f,8.0f,mRopeImg, mScrollSwipe);
		mNextScene = new HangingButton(73.0f,2.0f,5.0f,8.0f,mRopeImg, mScrollSwipe);

		mRepeat = new HangingButton(80.0f,2.0f,5.0f,8.0f,mRopeImg, mScrollSwipe);

		//---------------
		// Menu
		mHeadRect = GUIManager.RectByPercent(1,1,79,10);
		mBodyRect = GUIManager.RectByPercent(-10,-10,120,120);
		mFootRect = GUIManager.RectByPercent(1,93,79,6);
		
		mScrollView = GUIManager.RectByPercent(6,21,70,70);
		mScrollViewInside = GUIManager.RectByPercent(6,15,70,120);
		
		float btnWidth = 19.0f;
		float btnHeight = 7.0f;
		
		float x = 41.0f;							//middle for one column of buttons
		float y = 7.0f;								//the highest btns offset
		  
		float plusDiffY = 8.0f;
		
		mTopBtn = GUIManager.RectByPercent(43.0f, y, 14.0f, btnHeight);
		
		// Seven buttons spaced 8 apart from y 22 give rows at 22, 30, ... 70; y then becomes 22 +
		// 6*8 = 70, so the bottom button sits at 85.
		mMenuBtn = new Rect[7];
		y += 15.0f;
		for(int i=0; i < mMenuBtn.Length; ++i)
		{	mMenuBtn[i] = GUIManager.RectByPercent(x, y + i * plusDiffY, btnWidth, btnHeight);
		}

		y += (mMenuBtn.Length - 1) * plusDiffY;

		mBottomBtn = GUIManager.RectByPercent(43.0f, y + 15.0f, 14.0f, btnHeight);
	}
	#endregion

	public void OnLoadedScene()
	{	if(SceneManager.ThePlayScene != null)
		{	mPrevSceneExists = (SceneManager.PrevSceneName(SceneManager.ThePlayScene.GetType()) != string.Empty);
			mNextSceneExists = (SceneManager.NextSceneName(SceneManager.ThePlayScene.GetType()) != string.Empty);
		}
	}
}
