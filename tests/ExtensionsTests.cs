using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ExtensionsTests
{
	readonly ITestOutputHelper mLog;

	public ExtensionsTests(ITestOutputHelper pLog)
	{
		mLog = pLog;
	}

	/// <summary>The full content bought by the test's own purchase call, then a disc scene started
	/// by the game's own code.</summary>
	static Play Start(string pScene)
	{
		Play play = new Play().Do("wait 20");
		Soomla.Store.StoreEvents.RaiseMarketPurchase(new Soomla.Store.LifetimeVG("Whole Content", string.Empty, Economy.WHOLE_CONTENT_ID, new Soomla.Store.PurchaseWithMarket(Economy.WHOLE_CONTENT_ID, 4.0)), string.Empty, new Dictionary<string, string>());
		play.Do("wait 2");
		App.LoadScene(pScene);
		return play.Do("wait 12");
	}

	/// <summary>Drags each planets object onto the asteroid its marker names, or (wrong) onto the
	/// next one's, then rings the Bell.</summary>
	static void PlaceOrder(Play pPlay, bool pRight)
	{
		int count = GameObject.FindGameObjectsWithTag("PlanetsObject").Length;
		for (int i = 1; i <= count; i++)
		{
			string target = GameObject.Find("Orbit" + (pRight ? i : i % count + 1) + "/ObjToAsteroid").tag;
			pPlay.Do("drag Orbit" + i + "/ObjToAsteroid/ball(Clone) " + target);
		}
		pPlay.Do("click BellImg");
	}

	/// <summary>Links each left card to the right card of its pair (or, wrong, to the next right
	/// slot), then rings the Bell.</summary>
	static void LinkCards(Play pPlay, int pLeft, bool pRight)
	{
		for (int i = 0; i < pLeft; i++)
		{
			string tag = GameObject.Find("Left" + i + "/Canvas").tag;
			int right = Enumerable.Range(0, 3).First(j => GameObject.Find("Right" + j + "/Canvas").tag == tag);
			pPlay.Do("drag Left" + i + "/Canvas Right" + (pRight ? right : (right + 1) % 3) + "/Canvas");
		}
		pPlay.Do("click BellImg");
	}

	[Theory]
	[InlineData("shelf_diff")]
	[InlineData("shelf_same")]
	[InlineData("gallery_order")]
	public void Scratch(string pScene)
	{
		Play play = Start(pScene);
		play.Do("wait 15", "objects Clone", "objects Canvas", "objects Frame");
		if (pScene == "shelf_diff") play.Do("touch teddyBlue(Clone)");
		if (pScene == "shelf_same") play.Do("click BellImg");
		if (pScene == "gallery_order")
		{
			for (int i = 0; i < 3; i++)
			{
				string tag = GameObject.Find("Slot" + i).tag;
				play.Do("drag Slot" + i + "/Canvas Place" + tag.Substring(5) + "/Frame");
			}
			play.Do("objects Canvas", "click BellImg");
		}
		play.Do("wait 15");
		mLog.WriteLine(play.Text.Substring(play.Text.IndexOf("scene: " + pScene)));
		mLog.WriteLine("skill " + UserManager.CurrentUser.GetSkill("DiffShelfSubtaskColorDiff") + UserManager.CurrentUser.GetSkill("SameShelfSubtaskColorDiff") + UserManager.CurrentUser.GetSkill("OrderGallerySubtask"));
	}
}
