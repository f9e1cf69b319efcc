/*
 * Starts with an empty ShelfSubtask array if none is set; Start then creates a subtask and plays
 * the instruction.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class ShelfTask : Task
{
    public ShelfTask()
    {
        if (Subtasks == null)
            Subtasks = new ShelfSubtask[0];
    }

    public override void Start()
    {
        base.Start();

        CreateSubtask();
        Instruction();
    }
}
