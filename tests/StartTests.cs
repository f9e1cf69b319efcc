/*
 * Checks start-up and a few engine-facing parts: the scene order from the start to creating a
 * user, a script exception reaching a file, audio removal callbacks, interface lookup, photo
 * saving and voice dialling. Each test makes a Play, advances its clock with Do, and then inspects
 * the printed text, the files or the components directly.
 */
using System.Collections.Generic;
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

		// Keeps only scene lines and the intro music line. The gate must come between two starts,
		// and the music must play before switchUser.
		string[] scenes = play.Text.Split('\n').Where(l => l.StartsWith("scene: ") || l.StartsWith("clip: IntroMusic")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "scene: start", "scene: gate", "scene: start", "clip: IntroMusic", "scene: switchUser", "scene: createUser" }, scenes);
		Assert.Contains("button \"Uložit\"", play.Text);
		Assert.DoesNotContain("exception:", play.Text);
	}

	class Failing : MonoBehaviour
	{
		void Update()
		{
			// Throws on every frame, so the run's error handling must catch it and write the
			// message out.
			throw new System.InvalidOperationException("broken script");
		}
	}

	[Fact]
	public void ExceptionInAScriptIsKeptInTheErrorFile()
	{
		Play play = new Play().Do("wait 1");
		new GameObject("Failing").AddComponent<Failing>();
		play.Do("wait 0.1");

		// Searches every file under the data folder, so the test does not fix the error file's
		// name or place.
		string[] files = Directory.GetFiles(play.DataPath, "*", SearchOption.AllDirectories);
		Assert.Contains(files, f => File.ReadAllText(f).Contains("broken script"));
	}

	class Listener : IAudioObserver
	{
		public int Finished;
		public void NotifyOnAudioPlay(AudioBox pAudioBox) {}
		public void NotifyOnAudioFinish(AudioBox pAudioBox) { Finished++; }
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void ALineRemovedWhilePlayingIsReportedFinishedOnlyIfAsked(bool pNotify, int pFinished)
	{
		Play play = new Play().Do("wait 20");
		Listener listener = new Listener();
		// The listener observes the greeting line. Removing the line a second later decides,
		// through pNotify, whether NotifyOnAudioFinish counts one or none.
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("MainScene_Greetings", new List<IAudioObserver> { listener });
		play.Do("wait 1");
		PersistentSingleton<AudioManager>.INSTANCE.RemoveAudio("MainScene_Greetings", pNotify);
		play.Do("wait 1");

		Assert.Equal(pFinished, listener.Finished);
	}

	class Plain : MonoBehaviour {}

	[Fact]
	public void AnObjectWithSeveralBehavioursIsFoundOnceByItsInterface()
	{
		new Play().Do("wait 1");
		GameObject brick = new GameObject("Brick");
		// Two behaviours sit on one object, and FindObjectsOfInterface must report it once,
		// through Brick.
		brick.AddComponent<Plain>();
		brick.AddComponent<Brick>();

		Assert.Single(FirstScript.FindObjectsOfInterface<ITouchable>(), t => ((Component)t).gameObject == brick);
	}

	[Fact]
	public void APhotoOfAPrefabIsSavedOnceAndKeptForTheCaller()
	{
		Play play = new Play().Do("wait 1");
		GameObject booth = new GameObject("Photobooth");
		// The object stays inactive while Camera and FocusSpot are set, so the behaviour wakes
		// with them in place.
		booth.SetActive(false);
		Photobooth photobooth = booth.AddComponent<Photobooth>();
		photobooth.Camera = booth.AddComponent<Camera>();
		photobooth.FocusSpot = booth.transform;
		booth.SetActive(true);

		photobooth.PicOfPrefab(new GameObject("Model"));
		play.Do("wait 0.2");
		string png = Path.Combine(play.DataPath, "spatialOrientation", "modelIcons", "Model.png");
		Assert.True(File.Exists(png));
		// After the PNG is deleted, a further wait must not write it again, while TakeLastPic
		// still returns the photo.
		File.Delete(png);
		play.Do("wait 0.2");

		Assert.False(File.Exists(png));
		Assert.NotNull(photobooth.TakeLastPic());
	}

	[Fact]
	public void ANumberDialledByVoiceTakesEveryDigit()
	{
		new Play();
		UserDialVoice dial = new GameObject("Dial").AddComponent<UserDialVoice>();
		// EnableInput stays true until all three digits of the set number have been entered.
		dial.SetNumber("123");
		dial.InputNumber('1');
		dial.InputNumber('2');
		Assert.True(dial.EnableInput);

		dial.InputNumber('3');
		Assert.False(dial.EnableInput);
	}
}
