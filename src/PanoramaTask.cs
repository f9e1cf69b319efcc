/*
 * Starts the task, then creates its subtask and plays its instruction.
 */
using UnityEngine;

public class PanoramaTask:Task
{
	public override void Start ()
	{
		base.Start ();

		CreateSubtask();

		Instruction();
	}
}
