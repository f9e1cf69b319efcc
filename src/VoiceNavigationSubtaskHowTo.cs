/*
 * Limits instructions to four basic standalone commands with no continue set, so each chain has
 * one command. It reuses the existing PlayField and wakes the avatar at the start position,
 * binding it to this subtask.
 */
using UnityEngine;

public class VoiceNavigationSubtaskHowTo : VoiceNavigationSubtask
{
	public VoiceNavigationSubtaskHowTo ()
	{
		mSubtaskType = SubtaskType.VoiceNavigationSubtaskHowTo;
		
		StandaloneCmdTypeSet = new NavCmdType[] {NavCmdType.GoStraight, NavCmdType.TurnLeft, NavCmdType.TurnRight, NavCmdType.TurnAroundAndGo}; //only for HowTo!
		ContinueCmdTypeSet = null;
	}
	
	protected override void CreatePlayfield ()
	{
		mPlayfield = Singleton<PlayField>.INSTANCE;
	}
	
	protected override void PlaceAvater(FieldPosition pStartPosition, AbsDirection pDirection)
	{
		Singleton<NavigationAvatar>.INSTANCE.WakeUpAvatar(pStartPosition, pDirection);
		Singleton<NavigationAvatar>.INSTANCE.subtask = this;
	}
}
