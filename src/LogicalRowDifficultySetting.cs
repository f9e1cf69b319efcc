/*
 * Fills row subtasks with the shared row patterns, the model paths at the given index and the
 * model kind; subclasses choose the subtask class.
 */
using System.Collections.Generic;

/// <summary>
/// Для логических рядов, например упорядочивание фигур
/// </summary>
public class LogicalRowDifficultySetting : ReplacingTaskDifficultySetting
{
	public string[] AbstractRowPatterns;

	public RowTask.TypeOfModelsInRow TypeOfModels;


	protected override ReplacingSubtask GetInitiatedSubtask(List<string[]> pModelTypesPaths, int pIndex)
	{
		RowSubtask subtask = GetRowSubtaskOfRightType();
		subtask.AbstractRowPatterns = AbstractRowPatterns;
		subtask.modelsTypes = pModelTypesPaths[pIndex];
		// The enum is stored on the subtask as its name string.
		subtask.TypeOfModelsStr = TypeOfModels.ToString();
		return subtask;
	}

	protected virtual RowSubtask GetRowSubtaskOfRightType()
	{
		return new RowSubtask();
	}
}
