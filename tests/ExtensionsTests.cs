using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ExtensionsTests : System.IDisposable
{
	readonly ITestOutputHelper mLog;

	public ExtensionsTests(ITestOutputHelper pLog)
	{
		mLog = pLog;
	}

	/// <summary>Leaves a fresh process's state (the store unpaid) to the tests after these.</summary>
	public void Dispose()
	{
		new Play();
	}

	/// <summary>The full content bought by the test's own purchase call, then a disc scene started
	/// by the game's own code.</summary>
	static Play Start(string pScene)
	{
		Play play = new Play().Do("wait 20");
		Soomla.Store.StoreEvents.RaiseMarketPurchase(Economy.WholeContentItem, string.Empty, new Dictionary<string, string>());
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
			var c = GameObject.Find("Slot0/Canvas");
			var cam = Camera.main;
			mLog.WriteLine("cam " + cam.name + " " + cam.transform.position + " allowed " + TouchManager.AllowedToTouch + " comp " + c.GetComponent<OrderGalleryObject>());
			Vector3 sp = cam.WorldToScreenPoint(c.transform.position);
			mLog.WriteLine("sp " + sp);
			Host.Touch(TouchPhase.Began, sp); play.Do("wait 0.04");
			mLog.WriteLine("after began " + c.transform.position + " chosen " + DragAndDrop.SomeChosen);
			Host.Touch(TouchPhase.Moved, sp + new Vector3(0, 50, 0)); play.Do("wait 0.04");
			mLog.WriteLine("after move " + c.transform.position);
			Vector3 fp = cam.WorldToScreenPoint(GameObject.Find("Place0/Frame").transform.position);
			Host.Touch(TouchPhase.Moved, fp); play.Do("wait 0.04");
			mLog.WriteLine("at frame " + c.transform.position);
			RaycastHit h; Physics.Raycast(cam.ScreenPointToRay(fp), out h, 1000f, -1);
			RaycastHit h2; bool f2 = Physics.Raycast(new Ray(c.collider.bounds.center, Vector3.forward), out h2, float.PositiveInfinity, TouchManager.IgnoreRayMask);
			mLog.WriteLine("frame enabled " + GameObject.Find("Place0/Frame").collider.enabled + " " + GameObject.FindGameObjectsWithTag("Frame").Length);
			var fb = GameObject.Find("Place0/Frame").collider.bounds; mLog.WriteLine("fb " + fb.min + fb.max + " contains " + fb.Contains(c.collider.bounds.center) + " c " + c.collider.bounds.min + c.collider.bounds.max);
			mLog.WriteLine("self " + f2 + " " + h2.collider?.name + " " + h2.collider?.transform.parent.name + " " + c.collider.bounds.center);
			mLog.WriteLine("hit " + h.collider?.name + " placeable " + c.GetComponent<OrderGalleryObject>().IsPlaceable() + " layer " + GameObject.Find("Place0/Frame").layer + " " + GameObject.Find("Place0/Frame").collider.bounds.center);
			Host.Touch(TouchPhase.Ended, fp); play.Do("wait 0.04");
			mLog.WriteLine("ended " + c.transform.position + " frame " + c.GetComponent<OrderGalleryObject>().MFrame);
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
