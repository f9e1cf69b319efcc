/// <summary>
/// Produces MemoryPanoramaSubtask carrying TimeToShowSolution, six by default; the base then fills
/// the panorama fields.
/// </summary>
public class MemoryDifficultySetting : PanoramaDifficultySetting {
	public float TimeToShowSolution = 6f;

	protected override PanoramaSubtask GetPanoramaSubtaskOfRightType()
	{
		MemoryPanoramaSubtask subtask = new MemoryPanoramaSubtask();
		subtask.TimeToShowSolution = TimeToShowSolution;
		return subtask;
	}
}
