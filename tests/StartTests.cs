using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartGoesThroughGateAndIntroToCreateUser()
	{
		Play play = new Play().Do("wait 20", "gui");

		string[] scenes = play.Text.Split('\n').Where(l => l.StartsWith("scene: ") || l.StartsWith("clip: IntroMusic")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "scene: start", "scene: gate", "scene: start", "clip: IntroMusic", "scene: switchUser", "scene: createUser" }, scenes);
		Assert.Contains("button \"Uložit\"", play.Text);
		Assert.DoesNotContain("exception:", play.Text);
	}

	class Failing : MonoBehaviour
	{
		void Update()
		{
			throw new System.InvalidOperationException("broken script");
		}
	}

	[Fact]
	public void ExceptionInAScriptIsKeptInTheErrorFile()
	{
		Play play = new Play().Do("wait 1");
		new GameObject("Failing").AddComponent<Failing>();
		play.Do("wait 0.1");

		string[] files = Directory.GetFiles(play.DataPath, "*", SearchOption.AllDirectories);
		Assert.Contains(files, f => File.ReadAllText(f).Contains("broken script"));
	}
}
