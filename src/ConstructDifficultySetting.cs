/// <summary>
/// Makes logical-row settings produce ConstructSubtask in place of RowSubtask.
/// </summary>
public class ConstructDifficultySetting : LogicalRowDifficultySetting
{
	protected override RowSubtask GetRowSubtaskOfRightType()
	{
		return new ConstructSubtask();
	}
}
