/*
 * Drives the game through its side menus with scripted Play commands, then checks what the last
 * GUI pass drew, the statics the menus change and the files left in the data folder. Tests reach a
 * menu with ToMenu, open the gate by reading its equation in Answer, and match Shown's
 * kind-and-text lines. The purchase and refund are raised straight through StoreEvents. The static
 * constructor fixes http_proxy to a free loopback port before any test. This lets the message test
 * first see a send fail with nothing listening, then start a MasterServer process on that same
 * port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>Options, the store behind the parental gate, and About with the message to the studio.</summary>
public class MenusTests
{
	/// <summary>The studio's host reaches this port through http_proxy, set once for the process, as
	/// the WWW stand-in's client reads it once.</summary>
	static readonly int sPort;

	static MenusTests()
	{
		// Port 0 lets the OS pick a free port. The listener is stopped at once, so nothing listens
		// there until the message test starts its server on that number.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		sPort = port;
	}

	/// <summary>
	/// Flattens the last GUI pass to one line per control, its kind and then its quoted text. Tests
	/// search this text with Contains, e.g. for a whole button line.
	/// </summary>
	static string Shown()
	{
		return string.Join("\n", GUI.LastPass.Select(c => c.Kind + " \"" + c.Text + "\""));
	}

	/// <summary>The start; with a data folder, a restart on it.</summary>
	static Play Start(string pDataPath = null)
	{
		// Host.DataPath is set only after the Play exists, pointing this run at the folder an
		// earlier run wrote.
		Play play = new Play();
		if (pDataPath != null)
		{
			Host.DataPath = pDataPath;
		}
		return play;
	}

	/// <summary>From the start to a menu of the side menu.</summary>
	static Play ToMenu(string pButton, string pDataPath = null)
	{
		// Twenty seconds carry the start past the gate and the intro, as StartTests traces, before
		// the side-menu button is clicked.
		return Start(pDataPath).Do("wait 20", "click " + pButton, "wait 1");
	}

	/// <summary>Types the gate's answer, off by pOffset, digit by digit.</summary>
	static string[] Answer(int pOffset)
	{
		// Takes the first control containing " * 5 = ", parses the number before its first space
		// and multiplies it by 5. For example, 7 with offset 0 gives 35, clicked as 3 then 5; a
		// one-digit result clicks 0 first.
		string equation = GUI.LastPass.First(c => c.Text.Contains(" * 5 = ")).Text;
		int n = int.Parse(equation.Substring(0, equation.IndexOf(' '))) * 5 + pOffset;
		return new[] { "click " + n / 10, "click " + n % 10, "wait 8" };
	}

	[Fact]
	public void SolutionAndParentButtonsTurnedOffStayOffAfterRestartAndANewUser()
	{
		// The first run switches off two settings. The second run reopens the menu on the same
		// data folder, and the first three toolbars must show that state.
		Play first = ToMenu("Nastavení").Do("click Vypnout#2", "wait 1", "click Vypnout#3", "wait 1");
		ToMenu("Nastavení", first.DataPath);
		Assert.Equal(new[] { "Zapnout", "Vypnout", "Vypnout" }, GUI.LastPass.Where(c => c.Kind == "toolbar").Select(c => c.Text).Take(3));

		// A third start creates a user on that folder, so the settings must survive both a restart
		// and the new-user path; the fourth start only checks them.
		Start(first.DataPath).Do("wait 20", "click Napiš jméno...", "type Adam", "click Kluk", "click Uložit", "wait 5");
		Assert.Single(UserManager.SUsers);
		Start(first.DataPath).Do("wait 20");
		Assert.False(Preferences.INSTANCE.showSolution);
		Assert.False(GeneralGUI.ExtraVisible);
	}

	[Fact]
	public void GateOpensTheStoreWhereOnlyATestsPurchaseUnlocksTheStory()
	{
		// Offset 0 is the right answer, so the gate opens onto the store.
		Play play = ToMenu("Obchod").Do(Answer(0));
		Assert.Contains("button \"Celá hra\"", Shown());
		Assert.Contains("button \"Celá hra a rozšíření\"", Shown());
		Assert.Contains("button \"Obnovit nákupy\"", Shown());

		// The click alone only starts a purchase, and the game stays in trial until a purchase
		// event arrives.
		play.Do("click Celá hra", "wait 1");
		Assert.Contains("Vyřizuji nákup…", Shown());
		Assert.True(Economy.IsTrialVersion);

		// A user whose reached scene is the trial's must be moved on to RestlessPuppies once the
		// whole content is bought.
		User user = new User("Ema", "bear", true, DateTime.UtcNow) { ReachedPlayScene = PlaySceneType.JourneyThereTrial };
		UserManager.SUsers.AddFirst(user);
		// Raised directly with the whole-content item id, as a completed market purchase; this is
		// what unlocks the story, not the click.
		StoreEvents.RaiseMarketPurchase(new LifetimeVG("Whole Content", string.Empty, Economy.WHOLE_CONTENT_ID, null), string.Empty, null);
		play.Do("wait 1");
		Assert.False(Economy.IsTrialVersion);
		Assert.Equal("restlessPuppies", SceneManager.FirstStoryScene);
		Assert.Equal(PlaySceneType.RestlessPuppies, user.ReachedPlayScene);
		Assert.Contains("Nákup se povedl", Shown());

		// A refund of the same item puts the game back into trial.
		StoreEvents.RaiseMarketRefund(new LifetimeVG("Whole Content", string.Empty, Economy.WHOLE_CONTENT_ID, null));
		Assert.True(Economy.IsTrialVersion);
	}

	[Fact]
	public void WrongAnswerGoesBackAndAPlaySceneLocksTheGateAgain()
	{
		// Off by 5: never two equal digits, which the grid takes as one press.
		Play play = ToMenu("Obchod").Do(Answer(5));
		// A wrong answer sends the player back, so the last scene line printed must be createUser.
		Assert.EndsWith("scene: createUser", play.Text.Split('\n').Last(l => l.StartsWith("scene: ")).Trim());
		Assert.True(ParentalGate.IsLocked);

		ToMenu("Obchod").Do(Answer(0));
		Assert.False(ParentalGate.IsLocked);
		// Setting InGame alone must relock the gate, with no new answer typed.
		App.InGame = true;
		Assert.True(ParentalGate.IsLocked);
	}

	[Theory]
	[InlineData(false, "journeyThereAgain", true)]
	[InlineData(true, "restlessPuppies", false)]
	public void TrialAndFullContentHaveTheirStoryOrder(bool pBought, string pFirst, bool pTrialHub)
	{
		// Sets the private static flag by reflection, so SceneManager.Init sees the content as
		// bought or unpaid without any purchase. The finally resets it to false even when an
		// assertion fails.
		FieldInfo bought = typeof(Economy).GetField("mWholeContentBought", BindingFlags.NonPublic | BindingFlags.Static);
		bought.SetValue(null, pBought);
		try
		{
			SceneManager.Init();
			Assert.Equal(pFirst, SceneManager.FirstStoryScene);
			Assert.Equal(pTrialHub, SceneManager.SceneOrder.Contains(PlaySceneType.MainTrial));
		}
		finally
		{
			bought.SetValue(null, false);
		}
	}

	static string SendMessage()
	{
		// Fills the About form and sends it, then polls while the sending label is shown. Each of
		// up to 50 rounds sleeps 100 ms of real time, as the reply comes over a real socket, and
		// steps the game 0.1 s, about five seconds in all.
		Play play = ToMenu("O aplikaci").Do("click Tvůj e-mail", "type rodic@example.cz", "click Vaše zpráva", "type Dobrý den", "click Odeslat");
		for (int i = 0; i < 50 && Shown().Contains("Odesílám…"); i++)
		{
			Thread.Sleep(100);
			play.Do("wait 0.1");
		}
		return Shown();
	}

	[Fact]
	public void MessageIsSentOnlyWhileTheStudiosServerIsUp()
	{
		// Nothing listens on the proxy port yet, so the send must fail.
		Assert.Contains("Nepodařilo se odeslat", SendMessage());

		string kept = Path.Combine(Path.GetTempPath(), "masterserver-" + Guid.NewGuid().ToString("N") + ".txt");
		// Runs the assembly holding MasterServer under dotnet, with the proxy port and a unique
		// temp file to keep what it receives.
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
		start.ArgumentList.Add(typeof(MasterServer).Assembly.Location);
		start.ArgumentList.Add(sPort.ToString());
		start.ArgumentList.Add(kept);
		using (Process server = Process.Start(start))
		{
			try
			{
				// Blocks until the server prints its first line, so the send does not race the
				// server's start.
				server.StandardOutput.ReadLine();
				Assert.Contains("Zpráva odešla", SendMessage());
			}
			finally
			{
				// Killed in finally, so a failed assertion leaves no server on the port.
				server.Kill();
			}
		}
		// The kept file must hold the form's e-mail and message with appCode spa, and the send
		// must not end the trial.
		Assert.Contains("email=rodic@example.cz appCode=spa content=Dobrý den", File.ReadAllText(kept));
		Assert.True(Economy.IsTrialVersion);
	}

	[Theory]
	[InlineData(MasterServer.Reply, true)]
	[InlineData("<ad>\n<a href=\"x\">ad</a>\n</ad><NetMessage><mOK>true</mOK><mMessage>ok</mMessage></NetMessage>", true)]
	[InlineData("<NetMessage><mOK>false</mOK><mMessage>refused</mMessage></NetMessage>", false)]
	[InlineData("Service unavailable", null)]
	public void ReplyIsReadWithoutItsAdAndGivesNoBonus(string pReply, bool? pOK)
	{
		// Unpaid, as the bonus is given only then.
		new Play();
		// RemoveAd strips the leading ad block before the XML is read. The unparseable reply is
		// expected to give null, matched by a null pOK.
		NetMessage message = XmlSerialization.DeserializeFromText<NetMessage>(Connection.RemoveAd(pReply));

		Assert.Equal(pOK, message == null ? (bool?)null : message.mOK);
		// No reply, accepted or refused, may grant the bonus while the content is unpaid.
		Assert.True(message == null || !Economy.CheckRightForBonus(message));
	}

	[Fact]
	public void TheMenusGreetingComesBackOnTheSixthVisit()
	{
		// Counts the greeting clips the start already played, so only those from the visits are
		// compared.
		Play play = new Play().Do("wait 20");
		int before = play.Text.Split('\n').Count(l => l.StartsWith("clip: MainScene_Greetings"));
		for (int i = 0; i < 6; i++)
		{
			// Each pass adds and then destroys a PrototypMenu, one visit. Six visits must add
			// exactly two greetings.
			GameObject menu = new GameObject("PrototypMenu");
			menu.AddComponent<PrototypMenu>();
			play.Do("wait 4");
			UnityEngine.Object.Destroy(menu);
			play.Do("wait 0.1");
		}

		Assert.Equal(before + 2, play.Text.Split('\n').Count(l => l.StartsWith("clip: MainScene_Greetings")));
	}
}
