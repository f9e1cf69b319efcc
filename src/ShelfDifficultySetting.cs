/*
 * Fills shelf subtasks with the object paths at the given index and the configured difference
 * type; subclasses choose the subtask class.
 */
using System.Collections.Generic;

public class ShelfDifficultySetting : ReplacingTaskDifficultySetting
{
	public ShelfSubtask.DiffType ObjectDiffType;

	protected override ReplacingSubtask GetInitiatedSubtask(List<string[]> pModelTypesPaths, int pIndex)
	{
		ShelfSubtask subtask = GetShelfSubtaskOfRightType();
		subtask.ObjPaths = pModelTypesPaths[pIndex];
		subtask.ObjectDiffType = ObjectDiffType;
		return subtask;
	}

	protected virtual ShelfSubtask GetShelfSubtaskOfRightType()
	{
		return new ShelfSubtask();
	}
}
