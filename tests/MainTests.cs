/*
 * xUnit tests drive the game through Play, a scripted session whose Do runs commands such as wait,
 * touch, drag, pull, click and key. They then check the text log that Play records, the scenes and
 * clips it names, saved files under its data path and the game's static state. Most tests start in
 * the main scene at a chosen checkpoint through InMain. The scene-order tests only build a fresh
 * Play and call SceneManager.Init before querying. Tests that buy content finish by building
 * another Play, so later tests start from trial state again.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainTests
{
	/// <summary>Starts the game with a trial user and goes to "main" for a checkpoint as the game's
	/// scenes do (RequestedScene, then App.LoadScene).</summary>
	static Play InMain(PlaySceneType pCheckpoint)
	{
		Play play = Play.WithUser();
		SceneManager.RequestedScene = pCheckpoint;
		App.LoadScene(SceneManager.MAIN, false);
		return play.Do("wait 1");
	}

	/// <summary>
	/// Returns the lines of the play's log that start with pPrefix, trimmed and in log order, so
	/// Last() gives the most recent scene or clip. The prefix is matched before trimming, so
	/// indented lines never match.
	/// </summary>
	static string[] Lines(Play pPlay, string pPrefix)
	{
		return pPlay.Text.Split('\n').Where(l => l.StartsWith(pPrefix)).Select(l => l.Trim()).ToArray();
	}

	[Fact]
	public void CheckpointSpeaksSavesProgressAndTheMouseGoesOn()
	{
		// The clip list must match exactly and in order, so any other MainScene clip logged before
		// or after the touch fails the test.
		Play play = InMain(PlaySceneType.MainTrial).Do("wait 8", "touch Mouse3D", "wait 3");

		Assert.Equal(new[] { "clip: MainScene_Greetings", "clip: MainScene_FindGamesWithCogWheels", "clip: MainScene_TouchMeAndLetsGo" }, Lines(play, "clip: MainScene"));
		Assert.Equal(PlaySceneType.MainTrial, UserManager.CurrentUser.ReachedPlayScene);
		// Reads the saved user file under the play's data path, so the checkpoint must have been
		// written to disk and not only set on the user in memory.
		Assert.Contains("<ReachedPlayScene>MainTrial</ReachedPlayScene>", File.ReadAllText(Path.Combine(play.DataPath, "spatialOrientation", "users", "Ema0")));
		Assert.Equal("scene: panorama_shadow", Lines(play, "scene: ").Last());
		Assert.True(SceneManager.IsStorylineRun);
	}

	[Theory]
	[InlineData(PlaySceneType.FreedHelen, true, false)]
	[InlineData(PlaySceneType.AllFoundCelebration, true, true)]
	[InlineData(PlaySceneType.MainTrial, false, false)]
	public void CheckpointSwitchesItsObjects(PlaySceneType pCheckpoint, bool pHelen, bool pCelebration)
	{
		InMain(pCheckpoint);

		// Each case loads one checkpoint and checks that main takes it as its type. FreedHelen
		// shows Helen only, AllFoundCelebration shows Helen and Celebration, and MainTrial shows
		// neither.
		Assert.Equal(pCheckpoint, TheMainScene.INSTANCE.Type);
		Assert.Equal(pHelen, GameObject.Find("Helen") != null);
		Assert.Equal(pCelebration, GameObject.Find("Celebration") != null);
	}

	[Fact]
	public void TurningTheDiscShowsEveryItemAndAnItemLoadsItsGame()
	{
		Play play = InMain(PlaySceneType.MainTrial);
		HashSet<string> seen = new HashSet<string>();
		// 26 drags are more than the 23 distinct names expected, so the disc turns past a full
		// round. The set counts each item once, however often it is seen.
		for (int i = 0; i < 26; i++)
		{
			play.Do("drag MenuCogWheel GearTooth");
			seen.UnionWith(UnityEngine.Object.FindObjectsOfType<Menu3DItem>().Select(m => m.name));
		}
		Assert.Equal(23, seen.Count);

		// Back by one item at a time to the second trial game.
		play = InMain(PlaySceneType.MainTrial).Do("drag MenuCogWheel GearTooth", "touch GreenArea", "wait 3");
		// One drag from a fresh main scene and a touch on GreenArea must load navigation_maze, and
		// the game must leave storyline mode for it.
		Assert.Equal("scene: navigation_maze", Lines(play, "scene: ").Last());
		Assert.False(SceneManager.IsStorylineRun);
	}

	[Fact]
	public void LockedItemSaysSoAndTheBuyButtonLeadsToTheStore()
	{
		// The three trial games and the parade come first; the fifth item is the first full-game one.
		Play play = InMain(PlaySceneType.MainTrial).Do("wait 8", "drag MenuCogWheel GearTooth", "drag MenuCogWheel GearTooth", "drag MenuCogWheel GearTooth", "drag MenuCogWheel GearTooth", "touch GreenArea", "wait 1");
		// The fifth item is locked for a trial user, so the locked clip plays and the game stays
		// in main.
		Assert.Contains("clip: MainScene_LockedGame", play.Text);
		Assert.Equal("scene: main", Lines(play, "scene: ").Last());

		play.Do("wait 5");
		// The buy button is found in the last GUI pass under either of two labels and is then
		// pulled by that label. First throws if neither label is drawn.
		string buy = GUI.LastPass.Select(c => c.Text).First(t => t == "Odemknout úkoly" || t == "Celá hra");
		play.Do("pull " + buy, "wait 2");
		Assert.Equal("scene: store", Lines(play, "scene: ").Last());
	}

	[Fact]
	public void InGameMenuPausesOpensTheOverlayAndSteps()
	{
		// Pausing must set App.Paused and stop time with a timeScale of 0. Unpausing must restore
		// a timeScale of 1.
		Play play = InMain(PlaySceneType.MainTrial).Do("pull mPauseImg");
		Assert.True(App.Paused);
		Assert.Equal(0f, Time.timeScale);

		play.Do("pull mPlayImg");
		Assert.False(App.Paused);
		Assert.Equal(1f, Time.timeScale);

		// After the gui command, each side-menu label must appear in the log as a quoted button
		// line.
		play.Do("pull Menu", "gui");
		foreach (string item in new[] { "Zpět", "Na začátek", "Nový hráč", "Upravit hráče", "Obchod", "Nastavení", "O aplikaci", "Konec" })
		{
			Assert.Contains("button \"" + item + "\"", play.Text);
		}
		Assert.True(GeneralGUI.SMenuBtnPressed);

		// After Zpět closes the menu, mPrevImg steps back from MainTrial to outsideAtelier. The
		// escape key does the same from a fresh main scene.
		play.Do("click Zpět", "pull mPrevImg", "wait 3");
		Assert.Equal("scene: outsideAtelier", Lines(play, "scene: ").Last());

		play = InMain(PlaySceneType.MainTrial).Do("key escape", "wait 3");
		Assert.Equal("scene: outsideAtelier", Lines(play, "scene: ").Last());
	}

	[Fact]
	public void QuitFromTheSideMenuSavesAndEnds()
	{
		Play play = InMain(PlaySceneType.MainTrial).Do("pull Menu", "click Konec");

		// Konec must quit the player, end the log with quit and leave a Config file under the data
		// path.
		Assert.True(play.Player.HasQuit);
		Assert.EndsWith("quit", play.Text.Trim());
		Assert.True(File.Exists(Path.Combine(play.DataPath, "spatialOrientation", "Config")));
	}

	/// <summary>A repeated MainTrial steps from its first place; the first scene has no previous one
	/// and a scene outside the trial neither, both answered with Main.</summary>
	[Theory]
	[InlineData(PlaySceneType.MainTrial, PlaySceneType.OutsideAtelier, PlaySceneType.PanoramaShadow)]
	[InlineData(PlaySceneType.JourneyThereTrial, PlaySceneType.Main, PlaySceneType.OutsideAtelier)]
	[InlineData(PlaySceneType.FreedHelen, PlaySceneType.Main, PlaySceneType.Main)]
	public void TrialPrevAndNextSceneType(PlaySceneType pFrom, PlaySceneType pPrev, PlaySceneType pNext)
	{
		// No scene is loaded here; a fresh Play and SceneManager.Init are all these lookups need.
		new Play();
		SceneManager.Init();

		Assert.Equal(pPrev, SceneManager.PrevSceneType(pFrom));
		Assert.Equal(pNext, SceneManager.NextSceneType(pFrom));
	}

	[Theory]
	[InlineData(PlaySceneType.JourneyThereTrial, PlaySceneType.MainTrial, true)]
	[InlineData(PlaySceneType.MainTrial, PlaySceneType.OutsideAtelier, false)]
	[InlineData(PlaySceneType.None, PlaySceneType.OutsideAtelier, true)]
	[InlineData(PlaySceneType.JourneyThereTrial, PlaySceneType.FreedHelen, false)]
	public void IsSceneFurtherInTheTrialStory(PlaySceneType pFirst, PlaySceneType pFurther, bool pExpected)
	{
		new Play();
		SceneManager.Init();

		// The cases show that None counts as before OutsideAtelier, and that FreedHelen is not
		// further in the trial story than JourneyThereTrial.
		Assert.Equal(pExpected, SceneManager.IsSceneFurtherInTheStory(pFirst, pFurther));
	}

	[Fact]
	public void PurchasedGameWalksTheStoryAndEveryCheckpointHasItsSetting()
	{
		Play play = InMain(PlaySceneType.MainTrial);
		// Raises the store's purchase event directly for the whole-content item, after which the
		// game must leave trial mode.
		Soomla.Store.StoreEvents.RaiseMarketPurchase((Soomla.Store.PurchasableVirtualItem)Economy.WholeContentItem, string.Empty, null);
		play.Do("wait 2");
		Assert.False(Economy.IsTrialVersion);

		// Following NextSceneType from the first scene must reach Main after visiting exactly
		// SceneOrder, so the order and the next links agree.
		List<PlaySceneType> walk = new List<PlaySceneType> { SceneManager.SceneOrder[0] };
		while (walk.Last() != PlaySceneType.Main)
		{
			walk.Add(SceneManager.NextSceneType(walk.Last()));
		}
		Assert.Equal(SceneManager.SceneOrder, walk);

		// Only checkpoints loaded in the main scene are visited. Each must set the setting's type
		// and the user's reached scene, except Farewell, which records Main.
		foreach (PlaySceneType checkpoint in walk.Where(t => SceneManager.SceneLoadName[t] == SceneManager.MAIN))
		{
			SceneManager.RequestToLoad(checkpoint);
			play.Do("wait 3");
			Assert.Equal(checkpoint, TheMainScene.INSTANCE.TheSetting.PlaySceneType);
			Assert.Equal(checkpoint == PlaySceneType.Farewell ? PlaySceneType.Main : checkpoint, UserManager.CurrentUser.ReachedPlayScene);
		}
		// The purchase must not outlive this test.
		new Play();
	}

	[Fact]
	public void TheBellsSoundGoesWithTheSceneItRangIn()
	{
		Play play = InMain(PlaySceneType.MainTrial);
		// Ringing the bell in the parade checkpoint must return to main, and no effect audio
		// source from the parade may remain afterwards.
		SceneManager.RequestToLoad(PlaySceneType.Parade);
		play.Do("wait 2", "click BellImg", "wait 3");

		Assert.Equal("scene: main", Lines(play, "scene: ").Last());
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.name.StartsWith("EffectAudioSource"));
	}

	[Fact]
	public void APausedPaintingTakesNoStroke()
	{
		// The material names of all six bricks are taken before a paused drag across them. They
		// must be unchanged after the drag, and the game must still be paused.
		Play play = Play.WithUser(true);
		SceneManager.RequestToLoad(PlaySceneType.Painting);
		play.Do("wait 2", "pull mPauseImg");
		string[] bricks = { "Brick1", "Brick2", "Brick3", "Brick4", "Brick5", "Brick6" };
		string[] before = bricks.Select(b => GameObject.Find(b).renderer.material.name).ToArray();
		play.Do("drag Brick1 Brick6");

		Assert.True(App.Paused);
		Assert.Equal(before, bricks.Select(b => GameObject.Find(b).renderer.material.name));
		// The purchase must not outlive this test.
		new Play();
	}
}
