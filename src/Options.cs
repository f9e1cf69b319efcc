/*
 * Adds three on/off settings to the shared menu screen. Each is a label with a two-button toolbar
 * whose index 0 is off and index 1 is on. Start reads the stored preferences into those indices.
 * Content writes them back on every GUI event but saves only when a control has changed.
 */
using UnityEngine;

public class Options : MainMenuPattern<Options>
{
	private int		mHowToOption;
	private int		mSolutionOption;
	private	int		mExtraBtnOption;
	private Rect	mHowToRect;
	private Rect	mSolutionRect;
	private Rect	mExtraBtnRect;
	private Rect 	mHowToOptRect;
	private Rect 	mSolutionOptRect;
	private Rect 	mExtraBtnOptRect;

	private string 		mHowToStr;
	private string		mSolutionStr;
	private string		mExtraBtnStr;
	private	string[]	mOptions = 
		{
			"vypnuto",
			"zapnuto"
		};
	// Use this for initialization
	public override void Start()
	{
		App.InGame = false;
		base.Start();
		// Runs after base.Start so the toolbars start at the stored values, with true mapping to
		// 1.
		mHowToOption	= Preferences.INSTANCE.showHowTo ? 1 : 0;
		mSolutionOption = Preferences.INSTANCE.showSolution ? 1 : 0;
		mExtraBtnOption = Preferences.INSTANCE.showExtraBtn ? 1 : 0;
		
	}
		
	protected override void Content()
	{
		GUI.Label(mHowToRect, mHowToStr);
		mHowToOption = GUI.Toolbar(mHowToOptRect, mHowToOption, mOptions);
		Preferences.INSTANCE.showHowTo = mHowToOption == 1;
		
		
		GUI.Label(mSolutionRect, mSolutionStr);
		mSolutionOption = GUI.Toolbar(mSolutionOptRect, mSolutionOption, mOptions);
		Preferences.INSTANCE.showSolution = mSolutionOption == 1;
		
		GUI.Label(mExtraBtnRect, mExtraBtnStr);
		mExtraBtnOption = GUI.Toolbar(mExtraBtnOptRect, mExtraBtnOption, mOptions);
		// The extra button choice also updates GeneralGUI.ExtraVisible immediately, not only the
		// stored preference.
		Preferences.INSTANCE.showExtraBtn = GeneralGUI.ExtraVisible = mExtraBtnOption == 1;
	
		if(GUI.changed)
		{
			Preferences.Save();
		}
	}
	public override void InitStrings()
	{
		base.InitStrings();
		mHeadStr = App.Language.GetTextValue("MenuStr_Options");
		mBodyHeadlineStr = string.Empty;
		// Replaces the built-in default labels with localized text, keeping off at index 0 and on
		// at index 1.
		mOptions = new string[] { App.Language.GetTextValue("MenuStr_TurnOff"), App.Language.GetTextValue("MenuStr_TurnOn") };
		mHowToStr		= App.Language.GetTextValue("MenuStr_ShowHowTo");
		mSolutionStr	= App.Language.GetTextValue("MenuStr_ShowSolution");
		mExtraBtnStr	= App.Language.GetTextValue("MenuStr_ShowExtraBtn");
	}
	public override void InitRects()
	{
		base.InitRects();

		 mHowToRect = GUIManager.RectByPercent(25f, 0f, 18f, 6f);
		 mSolutionRect = GUIManager.RectByPercent(45f, 0f, 18f, 6f);
		
		const float OPT_X = 53f;

		const float LINE_MARGIN = 20f;
		const float GAP 		= 12f;
		// Each label reads cnt and its toolbar then advances it. Rows therefore sit at 20, 32 and
		// 44, with each label 0.5 lower.
		float cnt = 0;
		mHowToRect			= GUIManager.RectByPercent(3f,		LINE_MARGIN + 0.5f + cnt * GAP, 80f, 6f);
		mHowToOptRect 		= GUIManager.RectByPercent(OPT_X,	LINE_MARGIN + cnt++ * GAP, 24f, 6f);

		mSolutionRect		= GUIManager.RectByPercent(3f,		LINE_MARGIN + 0.5f + cnt * GAP, 80f, 6f);
		mSolutionOptRect 	= GUIManager.RectByPercent(OPT_X,	LINE_MARGIN + cnt++ * GAP, 24f, 6f);
		
		mExtraBtnRect		= GUIManager.RectByPercent(3f,		LINE_MARGIN + 0.5f + cnt * GAP, 80f, 6f);
		mExtraBtnOptRect 	= GUIManager.RectByPercent(OPT_X,	LINE_MARGIN + cnt++ * GAP, 24f, 6f);
	}
}
