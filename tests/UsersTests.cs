/*
 * Checks user profiles through the create, switch, edit and delete screens and the files they
 * leave. Each profile is XML under spatialOrientation/users, named by name and number, with a
 * stats folder of the same name. CreateEma and CreateJan are command scripts reused across tests,
 * and Users and Scenes read a profile's path and the scene names printed so far. Other tests call
 * User, UserManager and StatsManager directly for the time limit, numbering and export.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class UsersTests
{
	/// <summary>
	/// Ema is a girl with a 30-minute limit and the cat picture; Jan, made from the menu, is a boy
	/// with a one-hour limit.
	/// </summary>
	static readonly string[] CreateEma = { "wait 20", "type Ema", "click Holka", "click 30 minut", "click cat", "click Uložit", "wait 5" };
	static readonly string[] CreateJan = { "pull Menu", "click Nový hráč", "wait 2", "type Jan", "click Kluk", "click 1 hodina", "click Uložit", "wait 5" };

	static string Users(Play pPlay, string pFile = "")
	{
		return Path.Combine(pPlay.DataPath, "spatialOrientation", "users", pFile);
	}

	static string[] Scenes(Play pPlay)
	{
		// Substring(7) drops the "scene: " prefix, leaving bare scene names.
		return pPlay.Text.Split('\n').Where(l => l.StartsWith("scene: ")).Select(l => l.Trim().Substring(7)).ToArray();
	}

	[Fact]
	public void CreatingAUserWritesTheProfileAndGoesOnToTheTrialStory()
	{
		Play play = new Play().Do(CreateEma);

		// The first user made gets number 0, hence the file Ema0; 30 minutes is saved as 1800
		// seconds.
		string xml = File.ReadAllText(Users(play, "Ema0"));
		Assert.Contains("<ImgName>cat</ImgName>", xml);
		Assert.Contains("<IsGirl>true</IsGirl>", xml);
		Assert.Contains("<TimeLimit>1800</TimeLimit>", xml);
		Assert.Contains("<ReachedPlayScene>JourneyThereTrial</ReachedPlayScene>", xml);
		Assert.True(File.Exists(Path.Combine(play.DataPath, "spatialOrientation", "stats", "Ema0", "Skill")));
		Assert.Contains("<usersCnt>1</usersCnt>", File.ReadAllText(Path.Combine(play.DataPath, "spatialOrientation", "Pref")));
		// Skip(4) drops the start's start, gate, start and switchUser lines. After that the new
		// user goes through switchUser to the trial's first scene.
		Assert.Equal(new[] { "createUser", "switchUser", "journeyThereAgain" }, Scenes(play).Skip(4));
	}

	[Fact]
	public void TwoUsersStayAfterARestartAndThePickedOneGoesOn()
	{
		Play first = new Play().Do(CreateEma).Do(CreateJan);
		Play second = new Play();
		// Copies the first run's whole data folder into the second's, keeping relative paths,
		// which the second run then starts on.
		foreach (string file in Directory.GetFiles(first.DataPath, "*", SearchOption.AllDirectories))
		{
			string to = second.DataPath + file.Substring(first.DataPath.Length);
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}

		second.Do("wait 20", "gui");
		Assert.Contains("box \"Jan\"", second.Text);
		// Jan, saved last, is shown first. The clicks on cat then switch to Ema.
		second.Do("click cat", "gui", "click cat", "wait 3");

		Assert.Contains("box \"Ema\"", second.Text);
		Assert.Equal("Ema", UserManager.CurrentUser.Name);
		// Skip(3) drops start, gate and start. No createUser follows, as users already exist.
		Assert.Equal(new[] { "switchUser", "journeyThereAgain" }, Scenes(second).Skip(3));
	}

	[Fact]
	public void EditingChangesTheSavedProfileAndDeletingRemovesIt()
	{
		// Jan, the second user, is numbered 1, hence Jan1; two hours is saved as 7200 seconds.
		Play play = new Play().Do(CreateEma).Do(CreateJan).Do("click + Nový hráč", "wait 2", "click Upravit hráče", "wait 2",
			"click dog", "click Holka", "click 2 hodiny", "click Uložit");

		string xml = File.ReadAllText(Users(play, "Jan1"));
		Assert.Contains("<ImgName>dog</ImgName>", xml);
		Assert.Contains("<IsGirl>true</IsGirl>", xml);
		Assert.Contains("<TimeLimit>7200</TimeLimit>", xml);

		play.Do("click Smazat hráče");
		Assert.False(File.Exists(Users(play, "Jan1")));
		// Deleting removes both the profile file and its stats folder.
		Assert.False(Directory.Exists(Path.Combine(play.DataPath, "spatialOrientation", "stats", "Jan1")));
		Assert.Equal(new[] { "Ema" }, UserManager.SUsers.Select(u => u.Name));
	}

	[Fact]
	public void AUserOverTheDailyLimitIsLockedUntilTheLimitIsProlonged()
	{
		// Fifteen minutes is 900 s. After a 900 s wait, restarting the story must stop at
		// switchUser with the button to change the limit.
		Play play = new Play().Do("wait 20", "type Ema", "click Holka", "click 15 minut", "click Uložit", "wait 5", "wait 900",
			"pull Menu", "click Děj odznovu", "wait 5", "gui");

		Assert.Equal("switchUser", Scenes(play).Last());
		Assert.Contains("button \"Změnit denní limit\"", play.Text);
		Assert.True(UserManager.CurrentUser.TodayTime >= 900f);

		play.Do("pull Změnit denní limit", "wait 2");
		Assert.Equal("editUser", Scenes(play).Last());
	}

	[Fact]
	public void GoingToTheBackgroundSavesThePlayTimeAndTheReturnRestartsTheTimer()
	{
		Play play = new Play().Do(CreateEma).Do("wait 60");
		DateTime before = DateTime.UtcNow;
		int scenes = Scenes(play).Length;

		play.Do("background");
		XElement saved = XElement.Load(Users(play, "Ema0"));
		// The background save writes TotalTime and LastPlayedUtc without loading any scene.
		Assert.True((float)saved.Element("TotalTime") >= 60f);
		Assert.True((DateTime)saved.Element("LastPlayedUtc") >= before);
		Assert.Equal(scenes, Scenes(play).Length);

		play.Do("wait 30", "background");
		// A second background save 30 s later must add at least 29.9 s, leaving room for float
		// rounding.
		Assert.True((float)XElement.Load(Users(play, "Ema0")).Element("TotalTime") >= (float)saved.Element("TotalTime") + 29.9f);
	}

	[Theory]
	[InlineData("Ema!", "Jméno může mít jen písmena")]
	[InlineData("defaultUser", "Takové jméno už tu je.")]
	[InlineData("Šárka Nová 2", null)]
	public void TheNameMustMatchTheLanguagePatternAndBeFree(string pName, string pWarning)
	{
		Play play = new Play().Do("wait 20", "type " + pName, "click Holka", "click Uložit", "wait 1", "gui");

		// The defaultUser file always exists, so any other file means the name was saved.
		bool saved = Directory.GetFiles(Users(play)).Any(f => Path.GetFileName(f) != "defaultUser");
		Assert.Equal(pWarning == null, saved);
		if (pWarning != null)
		{
			Assert.Contains("label \"" + pWarning, play.Text);
		}
	}

	[Theory]
	[InlineData(899f, 900f, 0, false)]
	[InlineData(900f, 900f, 0, true)]
	[InlineData(900f, 60f, 0, true)]
	[InlineData(5000f, 900f, 1, false)]
	public void TheLimitCountsTodaysTimeOnly(float pToday, float pLimit, int pDaysAgo, bool pOver)
	{
		// 899 of 900 is under and 900 of 900 is over, so reaching the limit counts. A limit of 60
		// under 900 is over, and 5000 s played a day ago counts as no time today.
		User user = new User("Ema", "cat");
		user.TimeLimit = pLimit;
		user.TodayTime = pToday;
		user.LastPlayedUtc = DateTime.UtcNow.AddDays(-pDaysAgo);

		Assert.Equal(pOver, user.IsOverTimeLimit());
	}

	[Fact]
	public void AUserNumberIsNotReusedAfterTheHighestIsDeletedAndTheGameRestarts()
	{
		new Play().Do("wait 20");
		User a = new User("A", "cat", true, DateTime.UtcNow);
		a.SaveUser();
		UserManager.SUsers.AddFirst(a);
		User b = new User("B", "cat", false, DateTime.UtcNow);
		b.SaveUser();
		UserManager.SUsers.AddFirst(b);
		// After B is deleted and the config and preferences reloaded, C must get 2, so deleting
		// the highest number does not lower the next one.
		UserManager.DeleteUser(b);

		// The next start, as App.Awake does it.
		Config.Load();
		Preferences.INSTANCE = Preferences.Load();

		Assert.Equal(2, new User("C", "cat", true, DateTime.UtcNow).Cnt);
	}

	[Fact]
	public void StatsAreKeptAndExportedInTheFolderTheProfileIsSavedWith()
	{
		Play play = new Play().Do(CreateEma);
		string game = Path.Combine(play.DataPath, "spatialOrientation", "stats", "Ema0", "RowGame");
		Directory.CreateDirectory(game);
		// An empty stats list in a game folder gives ExportStats something to write, and one
		// export file must appear under the user's name.
		File.WriteAllText(Path.Combine(game, "SelectRowTask.stats"), "<ArrayOfStats />");

		Assert.True(StatsManager.ExportStats(UserManager.CurrentUser));
		Assert.Single(Directory.GetFiles(Path.Combine(play.DataPath, "spatialOrientation", "export", "Ema")));

		// A profile made without a number, as the default user is.
		User unnumbered = new User("Jan", "dog");
		unnumbered.SaveUser();
		// SaveUser must also write the skill file into that user's folder.
		Assert.True(File.Exists(unnumbered.UserFolderPath + User.SKILL_PATH));
	}
}
