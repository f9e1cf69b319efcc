/// <summary>
/// Makes logical-row settings produce RotateSubtask in place of RowSubtask.
/// </summary>
public class RotateDifficultySetting : LogicalRowDifficultySetting
{
	protected override RowSubtask GetRowSubtaskOfRightType()
	{
		return new RotateSubtask();
	}
}
