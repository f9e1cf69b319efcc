/*
 * Draws a shared immediate-mode menu screen: a head box, a body box with a headline, a footer
 * link, and a right-hand column with six menu buttons plus a top and a bottom button. Start
 * initialises the economy and, unless disabled, sets the language, builds the rectangles and loads
 * localized strings. OnGUI applies the skin and responsive matrix, then calls Layout, Content and
 * Menu in that order. Subclasses fill Content and may override any step.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using SmartLocalization;

public class MainMenuPattern<T> : Singleton<T> where T: FirstScript
{
	#region		Const definitions
	public	const	float LINE_HEIGHT		= 6.4f;
	public	const	float CONTENT_WIDTH		= 72.0f;
	public	const	string WEBSITE			= "http://www.learning-app.example/";
	#endregion

	#region		Member Definitions
	public	GUISkin			mSkin;
	public	VerticalSwipe	mScrollSwipe;

	protected float			mInsideHight	= 0.0f;
	protected Matrix4x4 	mLastGUImatrix;
	
	
	[HideInInspector] public Rect mHeadRect;
	[HideInInspector] public Rect mBodyRect;
	[HideInInspector] public Rect mFootRect; 
	[HideInInspector] public Rect mScrollView;
	[HideInInspector] public Rect mScrollViewInside;
	
	[HideInInspector] public Rect mTopBtn;
	[HideInInspector] public Rect mBottomBtn;
	[HideInInspector] public Rect[] mMenuBtn;
	
	public	float		mScrollSpeed = 0.1f;
	protected Vector2	mScrollViewVector = Vector2.zero;
	
	public string		mFootStr;
	[HideInInspector] protected string mTopBtnStr;
	[HideInInspector] protected string mBottomBtnStr;
	protected string[]	mMenuBtnStr;
	
	public	bool		mCallOnce		= true;
	/// <summary>
	/// When false, Start leaves language, rectangles and strings alone. InitRects and InitStrings
	/// must then be called elsewhere before the first OnGUI, because CoreMenu indexes mMenuBtn and
	/// mMenuBtnStr.
	/// </summary>
	public	bool		mInitOnItsOwn	= true;
	#endregion

	#region Methods
	public string mHeadStr = "Head";
	public string mBodyHeadlineStr = "Body";
	protected void setHeadsAndBody(string pHeadStr, string pBodyHeadlineStr)
	{
		mHeadStr = pHeadStr;
		mBodyHeadlineStr = pBodyHeadlineStr;
	}
	public virtual void Start()
	{
		Economy.Init();
		if(mInitOnItsOwn)
		{
			// The language is switched before InitStrings so that every lookup returns text in
			// that language.
			App.Language.ChangeLanguage("cs-CZ");
			InitRects();
			InitStrings();
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mSkin;
		
		GUI.matrix = GUIManager.INSTANCE.responsiveMatrix;
		
		if(mCallOnce)
		{
			CallOnce();
			mCallOnce = false;
		}
		Layout();
		Content();
		Menu();
	}
	
	protected virtual void CallOnce()
	{
		GUI.skin.GetStyle("sideBoxes").alignment = TextAnchor.MiddleCenter;
	}
	
	public void CheckResolutionChange()
	{
		GUIManager.INSTANCE.RecountMatrix();
		// Rectangles are rebuilt only when the recomputed matrix differs from the one saved by the
		// last InitRects.
		if(mLastGUImatrix != GUIManager.INSTANCE.responsiveMatrix)
		InitRects();
	}
	
	
	public virtual void InitRects()
	{
		mLastGUImatrix = GUIManager.INSTANCE.responsiveMatrix;
		
		mHeadRect		= GUIManager.RectByPercent(1.0f,	1.0f,	79.0f, 10.0f);
		mBodyRect		= GUIManager.RectByPercent(1.0f,	11.0f,	79.0f, 82.0f);
		mFootRect		= GUIManager.RectByPercent(1.0f,	93.0f,	79.0f, 6.0f);

		mScrollView 	= GUIManager.RectByPercent(4.0f, 	17.0f, 73.0f, 75.0f);
		mScrollViewInside = GUIManager.RectByPercent(0.0f, 0.0f, 70.0f, 120.0f);

		mTopBtn			= GUIManager.RectByPercent(83.0f, 	2.0f, 14.0f, 10.0f);

		mMenuBtn = new Rect[6];
		for(int i = 0; i < mMenuBtn.Length; i++)
		{
			// The second value steps by 12 while each button is 11 tall, so buttons start at 14,
			// 26, 38, 50, 62 and 74 with a one-unit gap between them.
			mMenuBtn[i] =  GUIManager.RectByPercent(81.0f, 	(14 + i * 12), 18.2f, 11.0f);
		}

		mBottomBtn		= GUIManager.RectByPercent(83.0f, 	87.0f, 14.0f, 10.0f);
	}

	public virtual void InitStrings()
	{
		mFootStr	= App.Language.GetTextValue("MenuStr_Footer");

		mTopBtnStr		= App.Language.GetTextValue("MenuStr_Back");
		
		// Entries follow the same order as mMenuBtn, and CoreMenu pairs them by index. Reordering
		// them here changes which action each label triggers.
		mMenuBtnStr = new string[6];
		int i = 0;
		mMenuBtnStr[i++] = App.Language.GetTextValue("MenuStr_GoToGame");
		mMenuBtnStr[i++] = App.Language.GetTextValue("MenuStr_NewUser");
		mMenuBtnStr[i++] = App.Language.GetTextValue("MenuStr_EditUser");
		mMenuBtnStr[i++] = App.Language.GetTextValue("MenuStr_Store");
		mMenuBtnStr[i++] = App.Language.GetTextValue("MenuStr_Options");
		mMenuBtnStr[i++] = App.Language.GetTextValue("MenuStr_AboutApp");

		mBottomBtnStr	= App.Language.GetTextValue("MenuStr_Quit");
	}
	
	public virtual void Layout()
	{
		GUI.Box(mHeadRect, mHeadStr, "sideBoxes");
		GUI.Box(mBodyRect, mBodyHeadlineStr);

		if(GUI.Button(mFootRect, mFootStr, "sideBoxes"))
		{
			Application.OpenURL(WEBSITE);			
		}
	}
	protected virtual void Content()
	{
	}
	
	protected virtual void Menu()
	{
		CoreMenu();
	}
	protected virtual void CoreMenu()
	{
		// With no users, the first button is drawn in the inactive style and its click does
		// nothing. Otherwise it selects the default user and opens the user switch scene.
		if(UserManager.SUsers.Count < 1)
		{
			if(GUI.Button(mMenuBtn[0], mMenuBtnStr[0], "inactive"))
			{
			}
		}
		else if(GUI.Button(mMenuBtn[0], mMenuBtnStr[0]))
		{
			UserManager.CurrentUser = UserManager.DefaultUser;
			App.LoadScene("switchUser", true);
		}
		if(GUI.Button(mMenuBtn[1], mMenuBtnStr[1]))
		{
			App.LoadScene("createUser", false);
		}
		if(GUI.Button(mMenuBtn[2], mMenuBtnStr[2]))
		{
			
			if(UserManager.SUsers.Count < 1)
			{
				App.LoadScene("createUser", false);
			}
			else
			{
				App.LoadScene("editUser", false);
			}
		}
		if(GUI.Button(mMenuBtn[3], mMenuBtnStr[3]))
		{
			App.LoadScene("store", false);
		}
		if(GUI.Button(mMenuBtn[4], mMenuBtnStr[4]))
		{
			App.LoadScene("options", false);
		}
		if(GUI.Button(mMenuBtn[5], mMenuBtnStr[5]))
		{
			App.LoadScene("aboutApp", false);
		}
		if(Application.platform != RuntimePlatform.IPhonePlayer && GUI.Button(mBottomBtn, mBottomBtnStr))
		{
			App.Quit();
		}
	}

	/// <summary>
	/// Uses pDefaultValue as a placeholder. pChanged reflects only the user's edit. During Repaint,
	/// an empty value becomes the default, and the default becomes empty while the control named
	/// pGuiTag has focus. For example, with default "Name", an unfocused empty field returns
	/// "Name", and once it is focused the next repaint returns an empty string.
	/// </summary>
	public string TextInputClearOnFocus(Rect pRect, string pSaveValue, string pDefaultValue, string pGuiTag, out bool pChanged, bool pIsTextArea = false)
	{
		GUI.SetNextControlName(pGuiTag);
		string old = pSaveValue;
		if(pIsTextArea)
		{
			pSaveValue = GUI.TextArea(pRect, pSaveValue);
		}
		else
		{
			pSaveValue = GUI.TextField(pRect, pSaveValue);
		}
		pChanged = old != pSaveValue;
		if(Event.current.type == EventType.Repaint)
		{
			if(pSaveValue == string.Empty)
			{
				pSaveValue = pDefaultValue;
			}
		
			if(GUI.GetNameOfFocusedControl() == pGuiTag && pSaveValue == pDefaultValue)
			{
				pSaveValue = string.Empty;
			}
		}
		return pSaveValue;
	}
	
	public	static	bool	CheckEmailValidity(string pEmail)
	{
		// Matches the whole string, ignoring case. It needs a local part of allowed characters in
		// dot-separated segments, an @, then dot-terminated labels and a final label that begin
		// and end with a letter or digit. So "a@b" fails because it has no dot.
		bool status 	
		= Regex.IsMatch(
			pEmail, 
			@"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
			RegexOptions.IgnoreCase); 
		
		return status;
	}
	#endregion
}
