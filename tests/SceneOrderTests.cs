using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneOrderTests
{
	[Fact]
	public void UnpaidStoreGivesTheTrialOrder()
	{
		SceneManager.Init();

		Assert.True(Economy.IsTrialVersion);
		Assert.Equal("journeyThereAgain", SceneManager.FirstStoryScene);
	}
}
