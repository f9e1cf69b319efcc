/// <summary>
/// Makes shelf settings produce DiffShelfSubtask for every generated subtask.
/// </summary>
public class DiffShelfDifficultySetting : ShelfDifficultySetting {
	protected override ShelfSubtask GetShelfSubtaskOfRightType()
	{
		return new DiffShelfSubtask();
	}
		
}
