/*FlipDesk.cs
 * 
 * popis: rotuje hraci plochou v bludisti pri zobrazovani rady pro zapamatovani
 * 
 */


using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flips the board a half turn about the x axis to show or hide a remembered row, and keeps the
/// user's placed models in a list ordered by world x so it can be checked against a target row.
/// Flip arms a per-frame rotation in Update. When the rotation ends, OnFlipDone toggles
/// mShowingSolution and snaps the rotation to exactly 0 or 180. ShowSolution starts a flip, locks
/// touch and schedules HideSolution, which flips back. Restart and ClearTheGround reset the list
/// and the temporary parent object.
/// </summary>
public class FlipDesk : FirstScript {
    // logika pro rotaci
    private bool mShowingSolution = false;
	private bool mShouldFlip = false;
    /// <summary>
    /// Degrees still to rotate in the running flip.
    /// </summary>
    private float mAngle = 0f;
    private LinkedList<RememberedModel> mUserRow;

	// hodnoty konstanty
    public float RotationStep = 10.0f;
	public float TimeToShowSolution = 6.0f;
	
    //helping variables
    private Transform trans;
	/// <summary>
	/// Set to Vector3.left in Awake. Each rotation scales this axis, so an angle of 180 is a half
	/// turn about x.
	/// </summary>
	private Vector3 mRotationAxes;

    public Transform Trans
	{
		get
		{
			if(trans == null)
			{
				trans = transform;	
			}
			return trans;
		}
	}

	private Transform mTmpObjParent = null;
	/// <summary>
	/// Created on first access at the top row spot and parented to the board, so children added
	/// through AddTmpChild turn with the board.
	/// </summary>
	public Transform TmpObjParent
	{
		get
		{
			if(mTmpObjParent == null)
			{
				mTmpObjParent = new GameObject("TmpObjParent").transform;
				mTmpObjParent.position = Singleton<PanoramaGame>.INSTANCE.topRowSpot.position;
				mTmpObjParent.parent = Trans;
			}
			return mTmpObjParent;
		}
	}

    void Awake()
    {
		mUserRow = new LinkedList<RememberedModel>();
		mRotationAxes = Vector3.left;
    }

    public void Restart()
    {
        // Marks the solution as shown, so ShowSolution does nothing until a completed flip toggles
        // the flag.
        mShowingSolution = true;
		ClearTheGround();
    }

	void Update()
	{
        if (mShouldFlip)
        {
			// The flip ends only after the remaining angle drops below zero, so the last frame can
			// overshoot by up to one step; ClampRotation removes that. With RotationStep 10
			// degrees per second, a 180 degree flip takes about 18 seconds.
			if (mAngle < 0)
			{
                mShouldFlip = false;
				OnFlipDone();
			}
			else
			{
				var step = RotationStep * Time.deltaTime;
				Trans.Rotate(new Vector3(mRotationAxes.x*step, mRotationAxes.y*step, mRotationAxes.z*step));
                mAngle -= step;
			}
		}
	}

	public void InstantFlip()
	{
		// Turns immediately and toggles the flag without checking whether an animated flip is
		// running.
		Trans.Rotate(mRotationAxes.x*180f, mRotationAxes.y*180f, mRotationAxes.z*180f);
		OnFlipDone();
	}

	public void Flip(float pAngle = 180f)
    {
        mAngle = pAngle;
        mShouldFlip = true;
    }
  
    //sample solution- panorama is flipped when described row is shown
    public void ShowSolution()
    {
		var delay = 0f;
		
		// Ignored while the solution is shown or a flip is still in progress.
		if(!mShowingSolution && !mShouldFlip)
        {
            Flip(180);
			delay = 1.5f;
			
			// With the defaults, touch is locked and HideSolution is scheduled for 6 + 1.5 = 7.5
			// seconds.
			TouchManager.LockFor(TimeToShowSolution + delay);
			Invoke("HideSolution", TimeToShowSolution + delay); //bude chtit neco delat napr klikat
		}
    }
  
    // sample solution
    // Za cas se flipne zpet
    public void HideSolution()
    {
        if (mShowingSolution)
        {
            // If a flip is still running, retries every second until it has ended.
            if (!mShouldFlip)
                Flip(180);
            else
                Invoke("HideSolution", 1.0f);
        }
    }

    //called to show the flip is done
	private void OnFlipDone()
    {
        mShowingSolution = !mShowingSolution;
        ClampRotation();
    }

    //make the rotation 1:1 - remove small unprecision
    private void ClampRotation()
    {
		Quaternion rotationZero = Quaternion.Euler(mRotationAxes.x*0, mRotationAxes.y*0, mRotationAxes.z*0);
		Quaternion rotation180 = Quaternion.Euler(mRotationAxes.x*180, mRotationAxes.y*180, mRotationAxes.z*180);

		float diff0 = MyMath.AngleDiff(Trans.localRotation, rotationZero);
		float diff180 = MyMath.AngleDiff(Trans.localRotation, rotation180);

		// Picks whichever target MyMath.AngleDiff reports as nearer.
		Trans.localRotation = diff0 < diff180 ? rotationZero : rotation180;
    }

	//remember
	public void AddModel(RememberedModel pModel)
	{
		// Removing first means a model that is added again moves to its new place instead of
		// appearing twice. The list is kept sorted by world x, ascending.
		mUserRow.Remove(pModel);
		
		if( mUserRow.Count > 0)
		{
			LinkedListNode<RememberedModel> tmp = mUserRow.First;
			float pPosX = pModel.Trans.position.x;
			
			//before or after?
			while( tmp.Next != null) 
			{
				if(tmp.Value.Trans.position.x < pPosX)
					tmp = tmp.Next;
				else
					break;
			}

			// With x values 1, 3, 5 and a new x of 4, the walk stops at 5 and the model goes
			// before it. With a new x of 6, the walk stops at the last node and the model goes
			// after it. Equal x values go before.
			if(tmp.Value.Trans.position.x < pPosX)
				mUserRow.AddAfter(tmp, pModel);
			else
				mUserRow.AddBefore(tmp, pModel);
		}
		else
		{
			mUserRow.AddFirst(pModel);
		}


	}

	public void RemoveModel(RememberedModel pModel)
	{
		mUserRow.Remove(pModel);
	}

	public bool AllPlaced(int pHowMany)
	{
		// Compares counts only, not which models are placed.
		return pHowMany == mUserRow.Count;
	}

	//must call AllPlaced before and check result
	public bool SamePattern(GameObject[] pGOs, out int pNumberOfCorrect, Subtask pSubtask = null, bool pShouldCheckFromLeftToRight = true)
	{
		pNumberOfCorrect = 0;

		List<string> pRemembers = new List<string>();
		List<string> pInput = new List<string>();
		
		// When the counts differ, no comparison is made and pNumberOfCorrect stays 0.
		if( AllPlaced(pGOs.Length) )
		{
			int i = 0;
			if(pShouldCheckFromLeftToRight == false) //pocitat zprava
				i = pGOs.Length - 1;

			int cnt = 0;

			foreach (RememberedModel go in mUserRow)
			{
				pRemembers.Add(go.name);
				// Index abs(i - cnt) reads pGOs forward from 0, or, when checking right to left
				// with 3 objects (i = 2), reads 2, 1, 0.
				pInput.Add(pGOs[Mathf.Abs(i-cnt)].name);

				if(pGOs[Mathf.Abs(i-cnt)].name == go.name )
				{
					pNumberOfCorrect++;
				}
				cnt++;
			}
			if(pSubtask != null)
			{
				pSubtask.AddInfo("rememberRow", Stats.ArrayForStats(pRemembers.ToArray()));
				pSubtask.AddInfo("inputRow", Stats.ArrayForStats(pInput.ToArray()));
			}
		}

		return pNumberOfCorrect == pGOs.Length;
	}

	public void AddTmpChild(Transform pPlatformTrans)
	{
		pPlatformTrans.parent = TmpObjParent;
	}
	
	public void ClearTheGround()
	{
		if(mTmpObjParent != null)
		{
			// Destroying the parent also removes the platforms parented under it. Setting the
			// field to null makes the next access create a fresh parent.
			Destroy(mTmpObjParent.gameObject);
			mTmpObjParent = null;
		}

		mUserRow.Clear();
	}
}
