/*
 * Shows a small multiplication puzzle that must be solved before protected content is shown.
 * IsParentalGateOpened is called on every GUI pass: it draws a result message, the puzzle, or
 * nothing, and returns true only once unlocked with no message showing. Grid clicks go to
 * OnChange, which fills two answer digits and then calls Evaluate. The lock is a static flag, so
 * every gate shares it.
 */
using UnityEngine;
using SmartLocalization;

public class ParentalGate
{
    public const float TIME_FOR_MESSAGE = 7f;

    Rect mMessageRect;
    string mMessageStr = string.Empty;
    Rect mNumberGrid;
    Rect mInstructionRect;
    Rect mEquationRect;
    string[] mGridStr;
    int mRandInt;
    int mSelected;
    int mLastSelected;
    int mFirstInt;
    int mSecondInt;
    string mFirstStr;
    string mSecondStr;
    string mInstructionStr;
    string mEquationStr;
    float mTimer;

    public ParentalGate()
    {
        InitRects();
        InitStrings();

        ResetEquation();
    }

    /// <summary>
    /// Nothing in this class sets it back to true after a correct answer; only the public setter
    /// can.
    /// </summary>
    static bool sIsLocked = true;

    public static bool IsLocked
    {
        get { return sIsLocked; }
        set { sIsLocked = value; }
    }

    public void InitRects()
    {
        float 
            lTop = 20,
            lLeft = 4;

        // Rows stack down from 20: the instruction at 20, the equation at 30, then the grid at 40,
        // indented 16 further.
        mInstructionRect = GUIManager.RectByPercent(lLeft, lTop, 70, 6);
        lTop += 10;

        mEquationRect = GUIManager.RectByPercent(lLeft, lTop, 70, 6);
        lTop += 10;

        mNumberGrid = GUIManager.RectByPercent(lLeft + 16, lTop, 42, 40);

        mMessageRect = GUIManager.RectByPercent(5, 40, 70, 5);
    }

    public void InitStrings()
    {
        mGridStr = new string[12];
        int i = 0;
        // Twelve cells in three columns: cell 0 restarts input, cell 2 asks for a new equation,
        // and the other ten hold digits in order, so cell 1 is "0", cell 3 is "1" and cell 11 is
        // "9".
        for (int z = 0; z < 12; z++)
        {
            if (z == 0)
            {
                mGridStr[z] = App.Language.GetTextValue("MenuStr_StoreGate_RestartEquation");
            }
            else if (z == 2)
            {
                mGridStr[z] = App.Language.GetTextValue("MenuStr_StoreGate_NewEquation");
            }
            else
            {
                mGridStr[z] = i.ToString();
                i++;
            }
        }

        mInstructionStr = App.Language.GetTextValue("MenuStr_StoreGate_SolveEquation");
        NewEquation();
    }

    public bool IsParentalGateOpened()
    {
        if (mMessageStr != string.Empty && mMessageStr != null)
        {
            GUI.Label(mMessageRect, mMessageStr, "message");

            // The timer counts down only while a message is shown; when it drops below zero after
            // a wrong answer the gate is still locked, so the last scene is reloaded.
            if (mTimer > 0)
            {
                mTimer -= Time.deltaTime;
                if (mTimer < 0)
                {
                    mMessageStr = string.Empty;
                    if (IsLocked)
                    {
                        App.LoadScene(App.LastScene, false);
                    }
                }
            }
            return false;
        }

        if (IsLocked)
        {
            GUI.Label(mInstructionRect, mInstructionStr, "message");
            GUI.Label(mEquationRect, mEquationStr + mFirstStr + mSecondStr, "message");

            mLastSelected = mSelected;
            // A change is detected by comparing with the previous selection, so clicking the cell
            // already selected does nothing.
            mSelected = GUI.SelectionGrid(mNumberGrid, mSelected, mGridStr, 3);
            if (mLastSelected != mSelected)
            {
                OnChange();
            }
            return false;
        } else
        {
            return true;
        }
    }

    void OnChange()
    {
        if (mSelected == 0)
        {
            ResetEquation();
        }
        else if (mSelected == 2)
        {
            NewEquation();
            ResetEquation();
        }
        else if (mFirstInt == -1)
        {
            mFirstInt = int.Parse(mGridStr[mSelected]);
            mFirstStr = mGridStr[mSelected];
        } else if (mSecondInt == -1)
        {
            mSecondInt = int.Parse(mGridStr[mSelected]);
            mSecondStr = mGridStr[mSelected];
            Evaluate();
        } 
    }

    void NewEquation()
    {
        mRandInt = Rand.Int(2, 10);
        mEquationStr = mRandInt + " * 5 = ";
    }

    void ResetEquation()
    {
        mFirstInt = -1;
        mSecondInt = -1;
        mFirstStr = "?";
        mSecondStr = "?";
        mLastSelected = mSelected = 0;
    }

    void Evaluate()
    {
        mTimer = TIME_FOR_MESSAGE;
        // The two digits form a two-digit number: for 7 * 5, choosing 3 then 5 gives 35 and
        // unlocks.
        if ((mFirstInt * 10 + mSecondInt) == (mRandInt * 5))
        {
            mMessageStr = mFirstStr + mSecondStr + "\n" + App.Language.GetTextValue("MenuStr_StoreGate_OnCorrect_Msg");
            sIsLocked = false;
        } else {
            mMessageStr = mFirstStr + mSecondStr + "\n" + App.Language.GetTextValue("MenuStr_StoreGate_OnIncorrect_Msg");
        }
    }
}
