/// <summary>
/// Produces MissingTopsSubtask carrying how many tops go missing and the cap on confusion tops; the
/// panorama fields come from the base.
/// </summary>
public class MissingTopsDifficultySetting : PanoramaDifficultySetting {
	public int HowManyTopsAreMissing;
	public int MaxNumberOfConfusionTops;


	protected override PanoramaSubtask GetPanoramaSubtaskOfRightType()
	{
		MissingTopsSubtask subtask = new MissingTopsSubtask();
		subtask.HowManyTopsAreMissing = HowManyTopsAreMissing;
		subtask.MaxNumberOfConfusionTops = MaxNumberOfConfusionTops;
		return subtask;
	}
}
