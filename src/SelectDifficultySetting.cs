/// <summary>
/// Makes logical-row settings produce SelectRowSubtask in place of RowSubtask.
/// </summary>
public class SelectDifficultySetting : LogicalRowDifficultySetting
{
	protected override RowSubtask GetRowSubtaskOfRightType()
	{
		return new SelectRowSubtask();
	}
}
