/// <summary>
/// Makes navigation settings produce MazeNavigationSubtask, one per playfield prefab.
/// </summary>
public class MazeNavigationDifficultySetting : NavigationDifficultySetting
{
	protected override NavigationSubtask GetInitiatedSubtask()
	{
		return new MazeNavigationSubtask();
	}
}
