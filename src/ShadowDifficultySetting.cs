/// <summary>
/// Produces ShadowSubtask carrying the chunk size bounds, both 1 by default, before the panorama
/// fields are filled.
/// </summary>
public class ShadowDifficultySetting : PanoramaDifficultySetting
{
	public int MinInChunk = 1;
	public int MaxInChunk = 1;

	protected override PanoramaSubtask GetPanoramaSubtaskOfRightType()
	{
		ShadowSubtask subtask = new ShadowSubtask();
		subtask.MinInChunk = MinInChunk;
		subtask.MaxInChunk = MaxInChunk;
		return subtask;
	}
}
