/*
 * Draws the in-app store menu behind a parental gate and handles buying and restoring the full
 * content through the SoomlaStore library. Start launches the billing service, subscribes four
 * store event handlers and creates the gate; OnDestroy stops the service and unsubscribes the same
 * handlers, so the two must stay paired. Each Content call shows nothing until the gate opens,
 * then either the scrolling offer or a message view, chosen by whether the static MessageStr is
 * empty. Purchase requests set a waiting message, and the event handlers replace it with the
 * outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine.UI;
using SmartLocalization;

using Soomla;


public class Store : MainMenuPattern<Store>
{
    public const bool LogTestFlag = false;

    public float TestLeft;
    public float TestTop;
    public float TestWidth;
    public float TestHeight;


    public Texture2D GameImg;
    public Texture2D[] TaskIcons;
    public Texture2D[] InterludeIcons;

    /// <summary>
    /// Created in Start; Content draws nothing of the store until it reports open.
    /// </summary>
    protected ParentalGate mParentalGate;

    protected Rect mGameImgRect;
    protected Rect mMessageRect
        , mBackRect
        , mDescriptionRect
        , mBuyRect
        , mPlayRect
        , mWholeContentRect
        , mWholePremiumRect
        , mRestorePurchasesRect
        , mEducationTasksRect
        , mInterludesRect;
    /// <summary>
    /// Pairs per row: even slots hold icon squares and odd slots the name labels, so each array is
    /// twice its icon count long.
    /// </summary>
    protected Rect[] mRectColumn
        , mRectColumn2;

    protected string mBackStr
        , mDescriptionStr
        , mBuyStr
        , mWholeContentStr
        , mWholePremiumStr
        , mRestorePurchasesStr
        , mEducationTasksStr
        , mInterludesStr;

    protected string[] mTaskNames
        , mInterludeNames;

    /// <summary>
    /// Static, so a message is shared by every Store and outlives any one of them; empty or null
    /// selects the offer view, anything else the message view. Buy requests and event handlers set
    /// it, and the buttons in MessageContent clear it.
    /// </summary>
    public static string MessageStr = string.Empty;

    protected override void Awake()
    {
        // Registers this object as the Singleton<Store> instance without calling the base Awake.
        Singleton<Store>.instance = this;
    }

    public override void Start()
    {
        base.Start();
        App.InGame = false;

        // The service is stopped and these handlers removed in OnDestroy; StoreEvents are static
        // events, so a handler left subscribed would keep a reference to this object.
        SoomlaStore.StartIabServiceInBg();
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;
        StoreEvents.OnGoodBalanceChanged += OnGoodBalanceChanged;
        StoreEvents.OnRestoreTransactionsFinished += OnSoomlaTransactionsRestored;

        mParentalGate = new ParentalGate();
    }

    public override void InitStrings()
    {
        base.InitStrings();

        mHeadStr = App.Language.GetTextValue("MenuStr_Store");
        mBodyHeadlineStr = App.Language.GetTextValue("MenuStr_Store_GetMore");
        mBuyStr = App.Language.GetTextValue("MenuStr_Store_Buy");
        mBackStr = App.Language.GetTextValue("MenuStr_Back");
        mRestorePurchasesStr = App.Language.GetTextValue("MenuStr_Store_RestorePurchases");
        // The trailing space joins the offer text to the trial or full-version sentence added
        // next.
        mDescriptionStr = App.Language.GetTextValue("MenuStr_Store_Offer") + " ";
        if (Economy.IsTrialVersion)
        {
            mDescriptionStr += App.Language.GetTextValue("MenuStr_Store_Offer_CallToAction");
        } else
        {
            mDescriptionStr += App.Language.GetTextValue("MenuStr_Store_Offer_ItIsYours");
        }
        mWholeContentStr = App.Language.GetTextValue("MenuStr_Store_WholeContent");
        mWholePremiumStr = App.Language.GetTextValue("MenuStr_Store_WholeContentPremium");

        mEducationTasksStr = App.Language.GetTextValue("MenuStr_Store_EducationTasks");
        // One name per task icon, filled in a fixed order while slots remain: with 5 icons only
        // the first five names are used, and with more than 9 icons the extra slots stay null.
        mTaskNames = new string[TaskIcons.Length];
        int z = 0;
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_VoiceNavigation"); }
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_Select"); }
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_MissingTops"); }
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_Rotate"); }
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_Shadow"); }
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_Maze"); }
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_Memory"); }
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_Construct"); }
        if (mTaskNames.Length > z) { mTaskNames[z++] = App.Language.GetTextValue("MenuStr_Store_TaskName_Mistake"); }

        z = 0;
        mInterludesStr = App.Language.GetTextValue("MenuStr_Store_Interludes");
        // The same scheme for interludes, with three names available.
        mInterludeNames = new string[InterludeIcons.Length];
        if (mInterludeNames.Length > z) { mInterludeNames[z++] = App.Language.GetTextValue("MenuStr_Store_InterludeName_Painting"); }
        if (mInterludeNames.Length > z) { mInterludeNames[z++] = App.Language.GetTextValue("MenuStr_Store_InterludeName_Parade"); }
        if (mInterludeNames.Length > z) { mInterludeNames[z++] = App.Language.GetTextValue("MenuStr_Store_InterludeName_Fetch"); }
    }

    public override void InitRects()
    {
        base.InitRects();

        // Play and Back share a position; MessageContent draws only one of them.
        mPlayRect = GUIManager.RectByPercent(32, 56, 20, 7);
        mMessageRect = GUIManager.RectByPercent(5, 40, 70, 12);
        mBackRect = GUIManager.RectByPercent(32, 56, 15, 7);
        mRestorePurchasesRect = GUIManager.RectByPercent(2f, 2.5f, 20, 6f);

        // lTop accumulates the vertical position passed to the rect helpers, growing as each block
        // is placed.
        float
            lTop = 0, lLeft = 0,
            lRectHeight = 0;

        mDescriptionRect = GUIManager.RectByPercent(lLeft, lTop, 72, 32);
        lTop += 38;

        mWholeContentRect = GUIManager.RectByPercent(lLeft + 3f, lTop, 25, 19.2f);
        // Buy buttons are drawn only in the trial, so the image sits further right there and moves
        // left into their space otherwise.
        if (Economy.IsTrialVersion)
        {
            mGameImgRect = GUIManager.SqrByPercent(34.3f, lTop, 35.2f);
        }
        else
        {
            mGameImgRect = GUIManager.SqrByPercent(19.5f, lTop, 35.2f);
        }
        // 7 * 3.6 moves down 25.2, placing the second buy button below the first.
        lTop += 7 * 3.6f;

        mWholePremiumRect = GUIManager.RectByPercent(lLeft + 3f, lTop, 25, 19.2f);

        mRectColumn = new Rect[TaskIcons.Length * 2];

        lTop += 35f;

        mEducationTasksRect = GUIManager.RectByPercent(lLeft + 3f, lTop, 72, LINE_HEIGHT);
        lTop += 11.4f;

        float
            lTouchSquareWidth = 15f;

        // For each row the icon square goes at lTop, then lTop moves down by PercentByHeight of
        // half the square's height less LINE_HEIGHT so the name label sits beside the icon's
        // middle, then a further 9.4 for the next row.
        for (int z = 0; z < mRectColumn.Length; z += 2)
        {
            mRectColumn[z] = GUIManager.SqrByPercent(lLeft, lTop, lTouchSquareWidth);
            lRectHeight = mRectColumn[z].height;
            lTop += GUIManager.PercentByHeight(lRectHeight / 2f) - LINE_HEIGHT;

            mRectColumn[z + 1] = GUIManager.RectByPercent(lLeft + lTouchSquareWidth + 3, lTop, 72 - (lLeft + lTouchSquareWidth + 3), LINE_HEIGHT);
            lTop += 9.4f;
        }

        mRectColumn2 = new Rect[InterludeIcons.Length * 2];
        lTop += 15.8f;

        mInterludesRect = GUIManager.RectByPercent(lLeft + 3f, lTop, 72, LINE_HEIGHT);
        lTop += 11.4f;

        for (int z = 0; z < mRectColumn2.Length; z += 2)
        {
            mRectColumn2[z] = GUIManager.SqrByPercent(lLeft, lTop, lTouchSquareWidth);
            lRectHeight = mRectColumn2[z].height;
            lTop += GUIManager.PercentByHeight(lRectHeight / 2f) - LINE_HEIGHT;

            mRectColumn2[z + 1] = GUIManager.RectByPercent(lLeft + lTouchSquareWidth + 3, lTop, 72 - (lLeft + lTouchSquareWidth + 3), LINE_HEIGHT);
            lTop += 9.4f;
        }

        // The inner area's height is fixed at 335 and does not grow with the icon counts.
        mScrollViewInside = GUIManager.RectByPercent(0f, 0f, 72, 335);
    }

    protected override void Content()
    {
        // The gate is drawn and checked on every GUI pass; until it returns true nothing else is
        // shown.
        if (mParentalGate.IsParentalGateOpened())
        {
            if (MessageStr == string.Empty || MessageStr == null)
            {
                OfferContent();

                if (GUI.Button(mRestorePurchasesRect, mRestorePurchasesStr))
                {
                    Console.Log("Restore Transactions... wish", true);
                    Console.Log("Were transactions restored already? " + SoomlaStore.TransactionsAlreadyRestored(), true);
                    // When transactions were already restored, the success message is shown
                    // straight away; RestoreTransactions still runs in both cases, and its
                    // finished event calls the same handler.
                    if (SoomlaStore.TransactionsAlreadyRestored())
                    {
                        OnSoomlaTransactionsRestored(true);
                    }

                    SoomlaStore.RestoreTransactions();
                }
            }
            else
            {
                MessageContent();
            }
        }
    }

    void OfferContent()
    {
        // Swipe movement is added to the scroll offset and then cleared, so each swipe is applied
        // only once.
        mScrollViewVector.y += mScrollSwipe.MDiff * mScrollSpeed;
        mScrollSwipe.MDiff = 0;

        mScrollViewVector = GUI.BeginScrollView(mScrollView, mScrollViewVector, mScrollViewInside, GUIStyle.none, GUIStyle.none);

        GUI.Label(mDescriptionRect, mDescriptionStr);
        if (Economy.IsTrialVersion)
        {
            if (GUI.Button(mWholeContentRect, mWholeContentStr))
            {
                StartCoroutine(TryBuyItem("whole_content"));
            }

            if (GUI.Button(mWholePremiumRect, mWholePremiumStr))
            {
                StartCoroutine(TryBuyItem("whole_content_premium"));
            }
        }

        GUI.Label(mGameImgRect, GameImg);

        GUI.Label(mEducationTasksRect, mEducationTasksStr, "fontBold");
        // z / 2 turns a slot index into an item index: slots 4 and 5 show icon 2 and name 2.
        for (int z = 0; z < mRectColumn.Length; z += 2)
        {
            GUI.Label(mRectColumn[z], TaskIcons[z/2]);
            GUI.Label(mRectColumn[z + 1], mTaskNames[z/2]);
        }

        GUI.Label(mInterludesRect, mInterludesStr, "fontBold");
        for (int z = 0; z < mRectColumn2.Length; z += 2)
        {
            GUI.Label(mRectColumn2[z], InterludeIcons[z/2]);
            GUI.Label(mRectColumn2[z + 1], mInterludeNames[z / 2]);
        }

        GUI.EndScrollView();
    }

    void MessageContent()
    {
        GUI.Label(mMessageRect, MessageStr, "message");

        // After a purchase the Play button opens user creation when there are no users, or
        // switch-user with the default user selected; otherwise only Back is offered, which
        // returns to the offer.
        if (Economy.WholeContentBought)
        {
            if (GUI.Button(mPlayRect, mMenuBtnStr[0]))
            {
                MessageStr = string.Empty;
                if (UserManager.SUsers.Count < 1)
                {
                    App.LoadScene("createUser", false);
                }
                else
                {
                    UserManager.CurrentUser = UserManager.DefaultUser;
                    App.LoadScene("switchUser", true);
                }
            }
        } else if (GUI.Button(mBackRect, mBackStr))
        {
            MessageStr = string.Empty;
        }

    }
    

    /// <summary>
    /// The waiting message is set first and the purchase starts only at the end of the frame, so
    /// the message is drawn before the store call runs; the outcome arrives through the event
    /// handlers, which replace it.
    /// </summary>
    IEnumerator TryBuyItem(string pItemId)
    {
        Console.Log("Buy " + pItemId, true);
        MessageStr = App.Language.GetTextValue("MenuStr_Store_HandlingRequest_Msg");
        yield return new WaitForEndOfFrame();

        StoreInventory.BuyItem(pItemId);
    }

    public void OnGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
        Console.Log("OnGoodBalanceChanged " + good.ID + " " + balance, LogTestFlag);

        switch (good.ID)
        {
            case "whole_content":
            case "whole_content_premium":
                // Success is shown only for the two content IDs and only once the balance is at
                // least 1; other goods leave the message unchanged.
                if (balance >= 1)
                {
                    MessageStr = App.Language.GetTextValue("MenuStr_Store_PurchaseSuccesful_Msg");
                }
                break;

            default:
                break;
        }
    }

    public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
        Console.Log("OnMarketPurchase " + pvi.ID, LogTestFlag);

        // Unlike the balance handler, this shows success for the two content IDs without checking
        // a balance.
        switch (pvi.ID)
        {
            case "whole_content":
            case "whole_content_premium":
                MessageStr = App.Language.GetTextValue("MenuStr_Store_PurchaseSuccesful_Msg");
                break;

            default:
                break;
        }
    }

    public void OnUnexpectedStoreError(int errorCode) {
        Console.Log("OnUnexpectedStoreError " + errorCode, LogTestFlag);
        // In the full version an error leaves the current message unchanged.
        if (Economy.IsTrialVersion) {
            MessageStr = App.Language.GetTextValue("MenuStr_Store_PurchaseNotMade_Msg");
        }
    }

    public void OnSoomlaTransactionsRestored(bool pPassed)
    {
        if (pPassed)
        {
            MessageStr = App.Language.GetTextValue("MenuStr_Store_PurchaseRestored_Msg");
        }
        else
        {
            MessageStr = App.Language.GetTextValue("MenuStr_Store_PurchaseNotRestored_Msg");
        }
    }

    public void OnDestroy()
    {
        // Mirrors Start: the service stops and each handler added there is removed.
        SoomlaStore.StopIabServiceInBg();

        StoreEvents.OnMarketPurchase -= OnMarketPurchase;
        StoreEvents.OnUnexpectedStoreError -= OnUnexpectedStoreError;
        StoreEvents.OnGoodBalanceChanged -= OnGoodBalanceChanged;
        StoreEvents.OnRestoreTransactionsFinished -= OnSoomlaTransactionsRestored;
    }
}
