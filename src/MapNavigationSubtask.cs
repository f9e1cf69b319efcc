/*
 * Map navigation subtask that sets its type, starts through the base class, runs Instruction and
 * then enables evaluation. The audio callbacks, Instruction and Evaluate do nothing.
 */
using UnityEngine;  

public class MapNavigationSubtask: NavigationSubtask
{
	public const string INSTRUCTION_SIGN = "InstructionStep";
	
	public MapNavigationSubtask()
	{
		mSubtaskType = SubtaskType.MapNavigationSubtask;
	}
	#region AudioObserver
	public override void NotifyOnAudioPlay(AudioBox pAudioBox)
		{
	}
	public override void NotifyOnAudioFinish(AudioBox pAudioBox)
		{
		if(pAudioBox.Name == INSTRUCTION_SIGN)
		{
		}
	}
	#endregion
	#region Subtask

	public override void Start()
	{
		base.Start();
		TO.DO++;
		Instruction();
		evaluating = true;
	}
	
	public override void Instruction()
	{
	}
	
	public override void Evaluate()
	{
		if(evaluating)
		{
		}
	}
	#endregion
}
