/// <summary>
/// Makes shelf settings produce SameShelfSubtask for every generated subtask.
/// </summary>
public class SameShelfDifficultySetting : ShelfDifficultySetting {
	protected override ShelfSubtask GetShelfSubtaskOfRightType()
	{
		return new SameShelfSubtask();
	}
}
