public class MazeNavigationDifficultySetting : NavigationDifficultySetting
{
	protected override NavigationSubtask GetInitiatedSubtask()
	{
		MazeNavigationSubtask subtask = new MazeNavigationSubtask();
		return subtask;
	}
}
