/*
 * Adds one navigation subtask per PlayfieldPrefabs entry to the base list, each given a numbered
 * identifier.
 */
using System.Collections.Generic;

public class NavigationDifficultySetting : ProtoDifficultySetting
{
	public PlayField[] PlayfieldPrefabs;

	public FieldPosition PreferredStart;

	public override List<Subtask> GetInitiatedSubtasks()
	{
		List<Subtask> subtasks = base.GetInitiatedSubtasks();
		for (int i = 0; i < PlayfieldPrefabs.Length; i++)
		{
			NavigationSubtask subtask = GetInitiatedSubtask();
			if (PreferredStart.x > 0 && PreferredStart.z > 0)
			{
				subtask.PreferredStart = PreferredStart;
			}
			// The counter is not reset here: identifier nav with 3 earlier subtasks gives nav3,
			// then nav4.
			subtask.SettingIdentifier = SettingIdentificator + SubtasksGeneratedCnt.ToString();
			subtasks.Add(subtask);
			SubtasksGeneratedCnt++;

		}
		return subtasks;
	}

	protected virtual NavigationSubtask GetInitiatedSubtask()
	{
		return new NavigationSubtask();
	}

}
