/*
 * Runs one maze navigation round. Start aims the minimap arrow at the finish, and each Evaluate
 * call counts a step and records the avatar's cell. Reaching the finish position stores the step
 * count and route, adjusts skill against the shortest distance and ends the round.
 */
using UnityEngine;

public class MazeNavigationSubtask: NavigationSubtask
{
	int mStepsCounter;
	/// <summary>
	/// Grows into a string such as "{[0, 0],[0, 1]}": cells are appended with commas between them
	/// and the brace is closed on finish.
	/// </summary>
	string mRouteStr = "{";
	
	public MazeNavigationSubtask()
	{
		mSubtaskType = SubtaskType.MazeNavigationSubtask;
	}

	public override void Start()
	{
		base.Start();
		TO.DO++;
		Instruction();
		evaluating = true;
		
		// Target at ground height on the finish cell, replaced by the finish sign's position when
		// the finish model carries a sign.
		Transform aFinishTempTrans = new GameObject("finish").transform;
		aFinishTempTrans.parent = Proxy.Trans;
		aFinishTempTrans.position = new Vector3(Singleton<PlayField>.INSTANCE.FinishPosition.x, 0, Singleton<PlayField>.INSTANCE.FinishPosition.z);
		if(Singleton<PlayField>.INSTANCE.FinishAtom != null && Singleton<PlayField>.INSTANCE.FinishAtom.Model != null)
		{
			FinishOfField aFinishOfField = Singleton<PlayField>.INSTANCE.FinishAtom.Model.gameObject.GetComponent<FinishOfField>();	
			if(aFinishOfField != null && aFinishOfField.FinishSign != null)
			{
				aFinishTempTrans.position = aFinishOfField.FinishSign.transform.position;
				Singleton<NavigationMinimap>.INSTANCE.Arrow.SetLinkToRealArrow(aFinishOfField.FinishSign);
			}
		}
		Singleton<NavigationMinimap>.INSTANCE.Arrow.PointAt(aFinishTempTrans);
	}

	public override void Evaluate()
	{
		// Counted before the evaluating check, so calls after finishing still increase it.
		mStepsCounter++;
		
		if(evaluating)
		{
			Singleton<NavigationGame>.INSTANCE.cameraMover.FocusCamera();
			Atom aAtom= Singleton<PlayField>.INSTANCE.GetAtom(Singleton<NavigationAvatar>.INSTANCE.Position);
			mRouteStr += aAtom.position.ToString();
			mFinished = aAtom.position.Equals(Singleton<PlayField>.INSTANCE.FinishPosition);
			if(mFinished)
			{
				evaluating = false;
				Console.Log("Skoncili jsme, jasna zprava...");
				AddInfo("stepsCnt", mStepsCounter.ToString());
				mRouteStr += "}";
				AddInfo("route", mRouteStr);
				Finished();
				Singleton<FeedbackManager>.INSTANCE.PositiveFeedback(true);
				End();
			}
			else
				mRouteStr += ",";
		}
	}
	
	public override void Finished()
	{
		int aOptimalStepsCount = Singleton<PlayField>.INSTANCE.GetAtom(mStart).DistanceToFinish;
		float aOptCount = aOptimalStepsCount;
		float aSteps = mStepsCounter;
		Played=mStepsCounter;
		Successful=aOptimalStepsCount;
		// With an optimal distance of 10, fewer than 12 steps raise the skill, more than 18 lower
		// it, and 12 to 18 leave it unchanged.
		if(aOptCount* 1.2f > aSteps)
			IncreaseSkill();
		else if(aOptCount * 1.8f < aSteps)
			DecreaseSkill();
		base.Finished();
	}
	
	public override void End()
	{
		WaitToNotifyTaskOnEnd(2f, 3f, 1f);
	}
	
	public override void Destroy()
	{
		Singleton<NavigationMinimap>.INSTANCE.Arrow.StopPointing();
		base.Destroy();
	}
}
