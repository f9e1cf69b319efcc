/// <summary>
/// Задание на ошибку 
/// </summary>
public class MistakeDifficultySetting : LogicalRowDifficultySetting
{
	/// <summary>
	/// Supplies MistakeRowSubtask; the base copies patterns, model paths and model kind into it.
	/// </summary>
	protected override RowSubtask GetRowSubtaskOfRightType()
	{
		return new MistakeRowSubtask();
	}
}
