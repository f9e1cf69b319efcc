/*
 * Builds the about-app menu screen: localized text blocks, a logo and a feedback form, all laid
 * out inside one scroll view. InitStrings fills the content strings and form labels, InitRects
 * computes their positions stacked top to bottom, and Content draws them on each GUI pass. The
 * form keeps its state in mAppFeedbackMsg: when it is empty the input fields and Send are shown,
 * otherwise that message and Back. Sending clones the UserMessageConnection prefab and polls its
 * Status through Invoke until a result arrives.
 */
using UnityEngine;

public class AboutApp : MainMenuPattern<AboutApp> {
    public Texture2D mLogoTS;
    public const string PRIVACY_POLICY_LINK = "http://www.studio.example/jdu-do-skoly-privacy-policy/";
    /// <summary>
    /// Sizes the content, rect and font arrays; InitStrings fills only indices 0 to 7, and the
    /// remaining slots keep the zero rect and "label" style set in InitRects.
    /// </summary>
    public const int NUMBER_OF_TEXT_ELEMENTS = 21;
    public const int NUMBER_OF_IMG_ELEMENTS = 2;
    public const float MAIL_TIMEOUT = 10f;
    /// <summary>
    /// Prefab cloned once per accepted Send; its UserMessageConnection component does the actual
    /// sending.
    /// </summary>
    public GameObject UserMessageConnection;

    private Rect[] mImgRect;
    private Rect[] mTextContentRect;
    private int mTextElementCounter;

    private string[] mContentStr;
    /// <summary>
    /// GUIStyle name per content element, matched by index to mContentStr; "fontBold" marks the two
    /// headings.
    /// </summary>
    private string[] mFontType;    
    private string mMailUsPrompt;       
    private string mAppFeedbackMsg;
    private string mBackBtnStr;
    private string mSubmitBtnStr;
    private string mEmailNotValidStr;
    private string mSentSuccessStr;
    private string mNotSentCheckConnectionStr;
    private string mSendingStr;
    private string mBonusUnlocked;

    private Rect mMailUsRect;
    private Rect mEmailRect;
    private Rect mUserMessageRect;
    private Rect mAppFeedbackMsgRect;
    private Rect mBackBtnRect;
    private Rect mSubmitBtnRect;

    private string mEmail = string.Empty;
    /// <summary>
    /// Placeholder texts passed alongside the current values to TextInputClearOnFocus.
    /// </summary>
    private string mEmailDefault = string.Empty;
    private string mUserMessage = string.Empty;
    private string mUserMessageDefault = string.Empty;

    /// <summary>
    /// Connection from the latest Send; CheckConnectionStatus reads its Status and resets it.
    /// </summary>
    private UserMessageConnection mCurrentUserMessageConnection;

    protected override void Awake()
    {
        instance = this;
        App.InGame = false;
    }

    public override void InitStrings()
    {
        base.InitStrings();
        mHeadStr = App.Language.GetTextValue("MenuStr_AboutApp");
        mBodyHeadlineStr = string.Empty;

        mContentStr = new string[NUMBER_OF_TEXT_ELEMENTS];
        // i advances once per stored string, so this order decides which rect from InitRects each
        // string gets: 0 developed-by, 1 goal (bold), 2 good-for-parents, 3 acknowledgement
        // heading (bold), 4 to 7 acknowledgements.
        int i = 0;

        mContentStr[i++] = App.Language.GetTextValue("MenuStr_About_DevelopedBy");

        // The style is set before the i++ on the next line, so it lands on the same index as that
        // string.
        mFontType[i] = "fontBold";
        mContentStr[i++] = App.Language.GetTextValue("MenuStr_About_Goal");

        mContentStr[i++] = App.Language.GetTextValue("MenuStr_About_GoodForParents");

        mMailUsPrompt = App.Language.GetTextValue("MenuStr_About_MailUsPrompt");

        mEmail = mEmailDefault = App.Language.GetTextValue("MenuStr_EnterEmail");
        mUserMessage = mUserMessageDefault = App.Language.GetTextValue("MenuStr_About_YourMessage");

        // Empty feedback puts the form in input mode (see UserMessageGUI).
        mAppFeedbackMsg = string.Empty;
        mBackBtnStr = App.Language.GetTextValue("MenuStr_Back");
        mSubmitBtnStr = App.Language.GetTextValue("MenuStr_Send");
        mEmailNotValidStr = App.Language.GetTextValue("MenuStr_EmailNotValid");
        mSentSuccessStr = App.Language.GetTextValue("MenuStr_About_SentSuccess");
        mBonusUnlocked = App.Language.GetTextValue("MenuStr_About_BonusUnlocked");
        mNotSentCheckConnectionStr = App.Language.GetTextValue("MenuStr_EmailNotSent");
        mSendingStr = App.Language.GetTextValue("MenuStr_Sending");

        mFontType[i] = "fontBold";
        mContentStr[i++] = App.Language.GetTextValue("MenuStr_About_Acknowledgement");

        mContentStr[i++] = App.Language.GetTextValue("MenuStr_About_Ack_1");
        mContentStr[i++] = App.Language.GetTextValue("MenuStr_About_Ack_2");
        mContentStr[i++] = App.Language.GetTextValue("MenuStr_About_Ack_3");
        mContentStr[i++] = App.Language.GetTextValue("MenuStr_About_Ack_4");

        mTextElementCounter = i;
    }

    public override void InitRects()
    {
        base.InitRects();
        // Visible viewport; the rects below are positions inside mScrollViewInside, not screen
        // positions.
        mScrollView = GUIManager.RectByPercent(4, 13, 73, 77);
        mTextContentRect = new Rect[NUMBER_OF_TEXT_ELEMENTS];
        mFontType = new string[NUMBER_OF_TEXT_ELEMENTS];
               
        mImgRect = new Rect[NUMBER_OF_IMG_ELEMENTS];
        int i = 0, j = 0;
        // Every slot first gets a zero rect and the plain "label" style, so slots not positioned
        // below still hold a rect and a style.
        for (; j < NUMBER_OF_TEXT_ELEMENTS; j++)
        {
            mTextContentRect[j] = GUIManager.RectByPercent(0, 0, 0, 0);
            mFontType[j] = "label";
        }
        j = 0;
        
        // py is a running vertical cursor: each element is placed at py, then py grows by its
        // height plus a gap (25.6 + 2 = 27.6 for text blocks). Traced: text at 1, 28.6 and 56.2,
        // prompt 83.8, email 92.2, message 99.6, buttons 119.8, acknowledgements 130.2 to 159.8.
        float py = 1f;
        float pX = 0f;
        float pwFull = 72f;
        // Logo sits at x 51, beside the first two text blocks, which are only 50 wide; the third
        // block below them uses the full width.
        mImgRect[i++] = GUIManager.SqrByPercent(51f, py + 10f, 21);
        mTextContentRect[j++] = GUIManager.RectByPercent(pX, py, 50, 25.6f);
        py += 27.6f;
        mTextContentRect[j++] = GUIManager.RectByPercent(pX, py, 50, 25.6f);
        py += 27.6f;
        mTextContentRect[j++] = GUIManager.RectByPercent(pX, py, pwFull, 25.6f);

        py += 27.6f;
        //for text input
        mMailUsRect = GUIManager.RectByPercent(pX, py, pwFull, LINE_HEIGHT);        
        py += 8.4f;
        mEmailRect = GUIManager.RectByPercent(pX, py, 36, LINE_HEIGHT);
        py += 7.4f;
        mUserMessageRect = GUIManager.RectByPercent(pX, py, pwFull, 19.2f);
        // Same position as the message box; UserMessageGUI draws only one of the two at a time.
        mAppFeedbackMsgRect = GUIManager.RectByPercent(pX, py, pwFull, 12.8f);
        py += 20.2f;        
        mSubmitBtnRect = GUIManager.RectByPercent(pX, py, 20, LINE_HEIGHT);
        // Placed one LINE_HEIGHT above the Send row and to its right; it shows only in feedback
        // mode, when the message box is hidden.
        mBackBtnRect = GUIManager.RectByPercent(30, py- LINE_HEIGHT, 15, LINE_HEIGHT);        

        py += 10.4f;
        // Acknowledgement heading, followed by four entries indented by 3.
        mTextContentRect[j++] = GUIManager.RectByPercent(pX, py, pwFull, LINE_HEIGHT);
        py += 7.4f;
        mTextContentRect[j++] = GUIManager.RectByPercent(pX + 3, py, pwFull, LINE_HEIGHT);
        py += 7.4f;
        mTextContentRect[j++] = GUIManager.RectByPercent(pX + 3, py, pwFull, LINE_HEIGHT);
        py += 7.4f;
        mTextContentRect[j++] = GUIManager.RectByPercent(pX + 3, py, pwFull, LINE_HEIGHT);
        py += 7.4f;
        mTextContentRect[j++] = GUIManager.RectByPercent(pX + 3, py, pwFull, LINE_HEIGHT);

        // Fixed content height; it leaves room below the last entry at 159.8.
        float ph = 180f;

        mScrollViewInside = GUIManager.RectByPercent(0f, 0f, pwFull, ph);
    }

    protected override void Content()
    {
        // The swipe delta is added to the scroll offset and then zeroed, so each delta is applied
        // once.
        mScrollViewVector.y += mScrollSwipe.MDiff * mScrollSpeed;
        mScrollSwipe.MDiff = 0f;

        // GUIStyle.none is passed for both scrollbars; scrolling comes from the swipe delta above.
        mScrollViewVector = GUI.BeginScrollView(mScrollView, mScrollViewVector, mScrollViewInside, GUIStyle.none, GUIStyle.none);

        // User message
        UserMessageGUI(); 
        // End of user message


        GUI.Label(mImgRect[0], mLogoTS);
        for (int i = 0; i < NUMBER_OF_TEXT_ELEMENTS; i++)
        {
            GUI.Label(mTextContentRect[i], mContentStr[i], mFontType[i]);            
        }

        GUI.EndScrollView();
    }

    private void UserMessageGUI()
    {
        GUI.Label(mMailUsRect, mMailUsPrompt, "fontBold");

        // The feedback message doubles as the mode switch between the input form and the result
        // view.
        if (mAppFeedbackMsg == string.Empty)
        {
            bool selected = false;
            mEmail = TextInputClearOnFocus(mEmailRect, mEmail, mEmailDefault, "mail address", out selected, false);
            mUserMessage = TextInputClearOnFocus(mUserMessageRect, mUserMessage, mUserMessageDefault, "user message", out selected, true);        
            if (GUI.Button(mSubmitBtnRect, mSubmitBtnStr))
            {
                if (CheckEmailValidity(mEmail))
                {                  
                    // Setting the sending text first switches the screen to feedback mode on the
                    // next GUI pass, so Send is hidden until Back is pressed.
                    mAppFeedbackMsg = mSendingStr;
                    
                    GameObject attempt = (GameObject)Instantiate(UserMessageConnection);
                    mCurrentUserMessageConnection = attempt.GetComponent<UserMessageConnection>();
                    mCurrentUserMessageConnection.SendUserMessage(mEmail, mUserMessage, MAIL_TIMEOUT);
                    // First poll after 1.5 s; CheckConnectionStatus schedules itself again while
                    // the status is SENDING.
                    Invoke("CheckConnectionStatus", 1.5f);
                }
                else
                {
                    mAppFeedbackMsg = mEmailNotValidStr;
                }
            }
        }
        else
        {
            GUI.Label(mAppFeedbackMsgRect, mAppFeedbackMsg, "message");
            if (GUI.Button(mBackBtnRect, mBackBtnStr))
            {
                // Returns to input mode with the email and message unchanged; polls already
                // scheduled still run and can set a new feedback message.
                mAppFeedbackMsg = string.Empty;
            }
        }        
   }
	   
	
    /// <summary>
    /// Invoke callback that turns the connection's Status into feedback text; does nothing when no
    /// send has happened.
    /// </summary>
    public void CheckConnectionStatus()
    {
        if (mCurrentUserMessageConnection != null)
        {
            switch (mCurrentUserMessageConnection.Status)
            {
                case ConnectionStatus.SENDING:
                    // Still sending: poll again and return early so Status is not reset.
                    Invoke("CheckConnectionStatus", 1.5f);
                    return;                    
                case ConnectionStatus.NOT_SENT:
                    mAppFeedbackMsg = mNotSentCheckConnectionStr;
                    break;

                case ConnectionStatus.TIMEOUT:
                    mAppFeedbackMsg = mNotSentCheckConnectionStr;
                    break;

                case ConnectionStatus.SENT:
                    mAppFeedbackMsg = mSentSuccessStr;
                    // The message is cleared to empty, not restored to the placeholder; the email
                    // is kept.
                    mUserMessage = string.Empty;
                    break;

                case ConnectionStatus.BONUS_UNLOCKED:
                    mAppFeedbackMsg = mSentSuccessStr + "\n" + mBonusUnlocked;
                    mUserMessage = string.Empty;

                    break;

                // Any other status, such as IDLE, changes nothing and stops polling.
                default: return;
            }

            // Reset after a result, so a later stray call falls into default and changes nothing.
            mCurrentUserMessageConnection.Status = ConnectionStatus.IDLE;            
        }
    }
}
