/*
 * Fills panorama subtasks with MaxNumberOfDifferent, four by default, and the model paths at the
 * given index; subclasses choose the subtask class and add their own fields.
 */
using System.Collections.Generic;

public class PanoramaDifficultySetting : ReplacingTaskDifficultySetting
{
	public int MaxNumberOfDifferent = 4;

	protected override ReplacingSubtask GetInitiatedSubtask(List<string[]> pModelTypesPaths, int pIndex)
	{
		PanoramaSubtask subtask = GetPanoramaSubtaskOfRightType();
		subtask.MaxNumberOfDifferent = MaxNumberOfDifferent;
		subtask.modelsTypes = pModelTypesPaths[pIndex];
		return subtask;
	}

	protected virtual PanoramaSubtask GetPanoramaSubtaskOfRightType()
	{
		return new PanoramaSubtask();
	}
}
