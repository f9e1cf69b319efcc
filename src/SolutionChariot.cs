using UnityEngine;

/// <summary>
/// Board that holds a copy of the solution row and animates in and out.
/// </summary>
public class SolutionChariot : FirstScript
{
    // where plans go
    public Transform LayoutSpot;

    // plan's showing
    public Animator Animator;

    // task solution
    private Transform mSolutionRow;

    // bolean flag to call once Show or Hide trigger
    private bool mIsInView;

    public void PlaceSolutionOnBoard(Transform pSolutionRow)
    {
        if (pSolutionRow != null && LayoutSpot != null)
        {
            // A copy, so later changes to the source row do not alter the board.
            mSolutionRow = Instantiate(pSolutionRow) as Transform;
            mSolutionRow.parent = LayoutSpot;
            mSolutionRow.localPosition = Vector3.zero;
            mSolutionRow.localRotation = Quaternion.identity;
        }
    }

    public void ClearBoard()
    {
        if (mSolutionRow != null)
            Destroy(mSolutionRow.gameObject);
    }

    /// <summary>
    /// Switch on chariot
    /// </summary>
    public void ComeToView()
    {
        // mIsInView keeps each trigger from firing twice in a row.
        if (!mIsInView)
        {
            Animator.SetTrigger("Show");
            mIsInView = true;
        }
    }

    /// <summary>
    /// Switch off chariot
    /// </summary>
    public void GoAway()
    {
        if (mIsInView)
        {
            Animator.SetTrigger("Hide");
            mIsInView = false;
        }
    }
}
