/*
 * Setting TryCmdNOW makes the next Update clear the flag and run one check. The check refreshes
 * finish distances and places a mock or real avatar at the chosen start and heading. It then logs
 * whether the selected command can be used and plays one of its keys if it can.
 */
using System;
using UnityEngine;

public class TestingNavInstructionSystem: FirstScript
{
	public NavCmdType CmdType;
	public FieldPosition start;
	public AbsDirection dir;
	public PlayField Playfield;
	public NavigationAvatar NavAvatar;
	public bool TryCmdNOW;

	INavigationAvatar mAvatar;
	
	void Update() 
	{
		if(TryCmdNOW)
		{
			TryCmdNOW = false;
			TryCmd();
		}
	}
	
	void TryCmd()
	{
		Wave.SetDistanceFromFinish(Playfield, Playfield.FinishPosition);
		Command aCmd = NavCmdSetManager.GetCmd(CmdType);
		if(NavAvatar == null)
			mAvatar = new MockUpAvatar(start, dir);
		else
		{
			NavAvatar.WakeUpAvatar(start, dir);
			mAvatar = NavAvatar;
		}
		bool canBeUsed = aCmd.CanBeUsed(mAvatar, Playfield, NavCmdType.NONE);
		Console.Log("Can cmd "+ aCmd.CmdType + " be used? " + canBeUsed);
		if(canBeUsed)
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio(aCmd.AnyRepresentationKey);
	}
}
