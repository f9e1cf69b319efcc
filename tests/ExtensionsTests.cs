using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The extension games on the disc, each played through one subtask, right and wrong.</summary>
public class ExtensionsTests : IDisposable
{
	/// <summary>Leaves a fresh process's state (the store unpaid) to the tests after these.</summary>
	public void Dispose()
	{
		new Play();
	}

	/// <summary>A new user, the full content bought, then the disc scene started by the game's own
	/// code.</summary>
	static Play Start(string pScene, string pSkillKey = null, int pSkill = 0)
	{
		Play play = Play.WithUser(true);
		if (pSkillKey != null)
		{
			UserManager.CurrentUser.SetSkill(pSkillKey, pSkill);
		}
		// As leaving the hub for a disc item does: the play is off the storyline.
		SceneManager.IsStorylineRun = false;
		App.LoadScene(pScene);
		return play.Do("wait 12");
	}

	/// <summary>The end of a job: feedback, skill changed, stats saved and back at the user's
	/// checkpoint.</summary>
	static void AssertEnd(Play pPlay, string pFeedback, string pSkillKey, int pSkill, string pTask)
	{
		string scene = Application.loadedLevelName;
		pPlay.Do("wait 25");
		string after = pPlay.Text.Substring(pPlay.Text.LastIndexOf("scene: " + scene));
		Assert.Contains("clip: " + pFeedback, after);
		Assert.Equal(pSkill, UserManager.CurrentUser.GetSkill(pSkillKey));
		Assert.Contains(pTask, File.ReadAllText(Path.Combine(pPlay.DataPath, "spatialOrientation", "stats", "sts.bst")));
		Assert.EndsWith("scene: " + SceneManager.SceneLoadName[UserManager.CurrentUser.ReachedPlayScene], after.Split('\n').Last(l => l.StartsWith("scene: ")).Trim());
		Assert.DoesNotContain("exception:", pPlay.Text);
	}

	static void Bell(Play pPlay)
	{
		pPlay.Do("click BellImg");
	}

	[Theory]
	[InlineData(true, "Positive", 1)]
	[InlineData(false, "Negative", 0)]
	public void PlanetsOrderPutsObjectsOnTheirAsteroids(bool pRight, string pFeedback, int pSkill)
	{
		Play play = Start("planets_order");
		int count = GameObject.FindGameObjectsWithTag("PlanetsObject").Length;
		for (int i = 1; i <= count; i++)
		{
			string asteroid = GameObject.Find("Orbit" + (pRight ? i : i % count + 1) + "/ObjToAsteroid").tag;
			play.Do("drag Orbit" + i + "/ObjToAsteroid/ball(Clone) " + asteroid);
		}
		Bell(play);
		AssertEnd(play, pFeedback, "SizeOrderPlanetsSubtask", pSkill, "OrderPlanetsTask");
	}

	/// <summary>Equal: as many objects on green as on orange.</summary>
	[Theory]
	[InlineData(2, "Positive", 1)]
	[InlineData(3, "Negative", 0)]
	public void PlanetsConceptPutsObjectsAsTheConceptAsks(int pOnGreen, string pFeedback, int pSkill)
	{
		Play play = Start("planets_concept");
		PlaceConcept(play, i => i <= pOnGreen ? "Green" : "Orange");
		Bell(play);
		AssertEnd(play, pFeedback, "EqualConceptPlanetsSubtask", pSkill, "ConceptPlanetsTask");
	}

	static void PlaceConcept(Play pPlay, Func<int, string> pAsteroid)
	{
		int count = GameObject.FindGameObjectsWithTag("PlanetsObject").Length;
		for (int i = 1; i <= count; i++)
		{
			pPlay.Do("drag Obj" + i + "/ball(Clone) " + pAsteroid(i));
		}
	}

	/// <summary>High skill: Extreme, its content read from the level's list, asks for as many on
	/// blue as on green and fewer on orange (7 objects).</summary>
	[Theory]
	[InlineData("Blue,Blue,Blue,Green,Green,Green,Orange", "Positive")]
	[InlineData("Blue,Blue,Green,Green,Green,Orange,Orange", "Negative")]
	public void PlanetsConceptExtremeComparesThreeAsteroids(string pAsteroids, string pFeedback)
	{
		Play play = Start("planets_concept", "ConceptPlanetsTask", 8);
		PlaceConcept(play, i => pAsteroids.Split(',')[i - 1]);
		Bell(play);
		AssertEnd(play, pFeedback, "ExtremeConceptPlanetsSubtask", pFeedback == "Positive" ? 1 : 0, "ConceptPlanetsTask");
	}

	/// <summary>Medium skill starts with Nothing: no object on the asteroid the instruction names.</summary>
	[Theory]
	[InlineData(false, "Positive", 1)]
	[InlineData(true, "Negative", 0)]
	public void PlanetsConceptNothingLeavesTheNamedAsteroidEmpty(bool pOnEmpty, string pFeedback, int pSkill)
	{
		Play play = Start("planets_concept", "ConceptPlanetsTask", 4);
		string empty = play.Text.Contains("clip: PlanetsGame_NothingSubtask_NothingOnGreen") ? "Green" : "Orange";
		PlaceConcept(play, i => pOnEmpty == (empty == "Green") ? "Green" : "Orange");
		Bell(play);
		play.Do("wait 5");
		Assert.Contains("clip: " + pFeedback, play.Text.Substring(play.Text.LastIndexOf("clip: BellRing")));
		Assert.Equal(pSkill, UserManager.CurrentUser.GetSkill("NothingConceptPlanetsSubtask"));
	}

	/// <summary>An object dropped on two colliders of an asteroid that leaves one of them still
	/// counts as on the asteroid.</summary>
	[Theory]
	[InlineData("planets_order", "Orbit1/ObjToAsteroid/ball(Clone)", "Asteroid1")]
	[InlineData("planets_concept", "Obj1/ball(Clone)", "Green")]
	public void PlanetsObjectLeavingOneOfTwoAsteroidCollidersStaysCounted(string pScene, string pObject, string pAsteroid)
	{
		Play play = Start(pScene);
		GameObject.Find(pAsteroid).AddComponent<BoxCollider>().size = new Vector3(3f, 1f, 1f);
		play.Do("drag " + pObject + " " + pAsteroid, "wait 1");
		GameObject.Find(pObject).transform.position -= new Vector3(1.7f, 0f, 0f);
		play.Do("wait 1");
		Assert.Equal(1, typeof(PlanetsSubtask).GetField("mObjOnPlanetsCnt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(App.CurrentGame.Task.CurrentSubtask));
	}

	static CardsObject Card(string pSlot)
	{
		return GameObject.Find(pSlot + "/Canvas/Card").GetComponent<CardsObject>();
	}

	/// <summary>With three pairs linked, a fourth pair takes the one colour left.</summary>
	[Fact]
	public void CardsFourthPairTakesTheLastFreeColour()
	{
		Play play = Start("cards_pair");
		List<CardsObject> cards = new List<CardsObject>();
		foreach (string name in new[] { "ExtraLeft2", "ExtraRight2" })
		{
			GameObject slot = new GameObject(name);
			GameObject frame = new GameObject("Frame");
			frame.tag = "Frame";
			frame.AddComponent<MeshRenderer>();
			frame.transform.parent = slot.transform;
			GameObject canvas = new GameObject("Canvas");
			canvas.transform.parent = slot.transform;
			GameObject card = new GameObject("Card");
			card.transform.parent = canvas.transform;
			cards.Add(card.AddComponent<CardsObject>());
		}
		cards[1].mOnRightSide = true;
		play.Do("wait 0.1");
		for (int i = 0; i < 3; i++)
		{
			Card("Right" + i).RegisterPair(Card("Right" + i), Card("Left" + i));
		}
		cards[1].RegisterPair(cards[1], cards[0]);
		Assert.Equal(4, new[] { "Right0", "Right1", "Right2" }.Select(s => Card(s)).Append(cards[1]).Select(c => c.MFrame.tag).Distinct().Count());
	}

	/// <summary>A board destroyed while some cards are unpaired gives every frame its "Frame" tag
	/// back and goes.</summary>
	[Fact]
	public void CardsBoardDestroyedWithUnpairedCards()
	{
		Play play = Start("cards_pair");
		play.Do("drag Left0/Canvas Right0/Canvas");
		Subtask board = App.CurrentGame.Task.CurrentSubtask;
		board.Destroy();
		Assert.True(board.Proxy == null);
		Assert.All(GameObject.FindGameObjectsWithTag("ResGalleryObject"), c => Assert.Equal("Frame", c.GetComponent<CardsObject>().MFrame.tag));
	}

	[Theory]
	[InlineData("cards_pair", 3, true, "Positive", "PairCardsSubtask", 1, "PairCardsTask")]
	[InlineData("cards_pair", 3, false, "Games_Solution_ItShouldBeLikeThis", "PairCardsSubtask", 0, "PairCardsTask")]
	[InlineData("cards_opposite", 1, true, "Positive", "OppositeCardsSubtask", 1, "OppositeCardsTask")]
	[InlineData("cards_opposite", 1, false, "Games_Solution_ItShouldBeLikeThis", "OppositeCardsSubtask", 0, "OppositeCardsTask")]
	public void CardsLinkPairsOrOpposites(string pScene, int pLeft, bool pRight, string pFeedback, string pSkillKey, int pSkill, string pTask)
	{
		Play play = Start(pScene);
		for (int i = 0; i < pLeft; i++)
		{
			string tag = GameObject.Find("Left" + i + "/Canvas").tag;
			int right = Enumerable.Range(0, 3).First(j => GameObject.Find("Right" + j + "/Canvas").tag == tag);
			play.Do("drag Left" + i + "/Canvas Right" + (pRight ? right : (right + 1) % 3) + "/Canvas");
		}
		Bell(play);
		AssertEnd(play, pFeedback, pSkillKey, pSkill, pTask);
	}

	/// <summary>Same shelf: the Bell says "same", touching a toy says "different". Different shelf:
	/// the odd toy is the blue teddy.</summary>
	[Theory]
	[InlineData("shelf_same", true, "SameShelfSubtaskColorDiff", "SameShelfTask")]
	[InlineData("shelf_same", false, "SameShelfSubtaskColorDiff", "SameShelfTask")]
	[InlineData("shelf_diff", true, "DiffShelfSubtaskColorDiff", "DiffShelfTask")]
	[InlineData("shelf_diff", false, "DiffShelfSubtaskColorDiff", "DiffShelfTask")]
	public void ShelfSaysSameOrDifferent(string pScene, bool pRight, string pSkillKey, string pTask)
	{
		Play play = Start(pScene);
		play.Do("wait 10");
		bool differs = GameObject.Find("teddyBlue(Clone)") != null;
		if (pScene == "shelf_diff")
		{
			play.Do("touch " + (pRight ? "teddyBlue(Clone)" : "teddy(Clone)"));
		}
		else if (differs == pRight)
		{
			play.Do("touch teddy(Clone)", "wait 10", "click BellImg");
		}
		else
		{
			Bell(play);
		}
		string feedback = pRight ? "Positive" : pScene == "shelf_same" ? (differs ? "ShelfGame_SameTask_TheseAreDifferent" : "ShelfGame_SameTask_ThoseWereSame") : "ShelfGame_DiffTask_ThisOneIsDifferent";
		AssertEnd(play, feedback, pSkillKey, pRight ? 1 : 0, pTask);
	}

	/// <summary>The Bell approved the pair; a touch that still reaches one of its toys (the player's
	/// touches are locked until the task moves on) judges nothing again.</summary>
	[Fact]
	public void ShelfSameToyTouchedAfterTheBellJudgesNothing()
	{
		Play play = Start("shelf_same");
		play.Do("wait 10");
		bool differs = GameObject.Find("teddyBlue(Clone)") != null;
		Bell(play);
		play.Do("wait 1");
		GameObject.Find("teddy(Clone)").GetComponent<SameShelfObject>().OnTouchBegan();
		Assert.Equal(differs ? 0 : 1, UserManager.CurrentUser.GetSkill("SameShelfSubtaskColorDiff"));
	}

	/// <summary>The odd toy is another toy of the list when the prefab has no colour variants, or at
	/// High for a part difference, also when the prefab's name is part of another path.</summary>
	[Theory]
	[InlineData(ShelfSubtask.DiffType.ColorDiff, "teddyBlue", "teddy(Clone)")]
	[InlineData(ShelfSubtask.DiffType.PartDiff, "teddy", "teddyBlue(Clone)")]
	public void ShelfOddToyIsAnotherToyOfTheList(ShelfSubtask.DiffType pType, string pPrefab, string pOdd)
	{
		Start("shelf_diff");
		UserManager.CurrentUser.SetSkill("DiffShelfSubtask" + pType, 6);
		ShelfSubtask subtask = (ShelfSubtask)App.CurrentGame.Task.CurrentSubtask;
		subtask.ObjectDiffType = pType;
		subtask.ObjPaths = new[] { "shelf/objects/teddy", "shelf/objects/teddyBlue" };
		typeof(ShelfSubtask).GetField("mObjPrefab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(subtask, Resources.Load("shelf/objects/" + pPrefab));
		typeof(ShelfSubtask).GetField("mDiffObj", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(subtask, null);

		Assert.Equal(pOdd, subtask.InstantiateDifferent().name);
	}

	/// <summary>The whole order reversed is not judged: the child hears to start on the other side
	/// and plays on.</summary>
	[Fact]
	public void GalleryReversedOrderAsksToStartOnTheOtherSide()
	{
		Play play = Start("gallery_order");
		for (int i = 0; i < 3; i++)
		{
			int photo = int.Parse(GameObject.Find("Slot" + i).tag.Substring("Photo".Length));
			play.Do("drag Slot" + i + "/Canvas Place" + (2 - photo) + "/Frame");
		}
		Bell(play);
		play.Do("wait 5");
		string after = play.Text.Substring(play.Text.LastIndexOf("clip: BellRing"));
		Assert.Contains("clip: GalleryGame_OrderTask_Solution_StartOnOtherSide", after);
		Assert.DoesNotContain("clip: Negative", after);
		Assert.Equal("gallery_order", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(true, "Positive", 1)]
	[InlineData(false, "Negative", 0)]
	public void GalleryPutsThePhotosInOrder(bool pRight, string pFeedback, int pSkill)
	{
		Play play = Start("gallery_order");
		for (int i = 0; i < 3; i++)
		{
			int photo = int.Parse(GameObject.Find("Slot" + i).tag.Substring("Photo".Length));
			play.Do("drag Slot" + i + "/Canvas Place" + (pRight || photo == 2 ? photo : 1 - photo) + "/Frame");
		}
		Bell(play);
		AssertEnd(play, pFeedback, "OrderGallerySubtask", pSkill, "OrderGalleryTask");
	}
}
