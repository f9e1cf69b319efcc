/*
 * Starting the task creates its subtask first and then gives the instruction.
 */
using UnityEngine;

public class NavigationTask : Task
{

    public override void Start()
    {
        base.Start();
        CreateSubtask();
        Instruction();
    }

    public override void OnSubtaskEnd()
    {
        base.OnSubtaskEnd();
    }
}
