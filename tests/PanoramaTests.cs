using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PanoramaTests
{
	/// <summary>A new user, with pBought the full content bought, then the game's own scene load, as
	/// the hub does. With pTask, the data folder holds that task's setting: one pSubtask of four
	/// houses with pFields, which the game reads before its own.</summary>
	static Play Open(string pScene, bool pBought = false, string pTask = null, string pSubtask = null, string pFields = null)
	{
		Play play = Play.WithUser(pBought);
		if (pTask != null)
		{
			string folder = Path.Combine(play.DataPath, "spatialOrientation", "gameSetting", "PanoramaGame");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, pTask + ".xml"), "<SerializableGame><Tasks><" + pTask + "><Subtasks><" + pSubtask + " IsContentSet=\"true\">"
				+ "<layoutResPath>panorama/layout/objectsInRow_4</layoutResPath><modelsTypes><string>panorama/models/house_0</string><string>panorama/models/house_1</string>"
				+ "</modelsTypes><MaxNumberOfDifferent>2</MaxNumberOfDifferent>" + pFields + "</" + pSubtask + "></Subtasks></" + pTask + "></Tasks></SerializableGame>");
		}
		App.LoadScene(pScene);
		play.Do("wait 8");
		return play;
	}

	/// <summary>The player's drag from one object to another; NAME#N picks each among the objects
	/// that share its name.</summary>
	static void Drag(Play pPlay, GameObject pFrom, GameObject pTo)
	{
		pPlay.Do("drag " + Named(pFrom) + " " + Named(pTo));
	}

	/// <summary>NAME#N: N counts the active objects of that name in the order the player's `objects`
	/// lists them.</summary>
	static string Named(GameObject pObject)
	{
		GameObject[] same = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == pObject.name).ToArray();
		return pObject.name + "#" + (System.Array.IndexOf(same, pObject) + 1);
	}

	/// <summary>The success of each saved stats record of that subtask type.</summary>
	static float[] StatsOf(string pSubtask)
	{
		return StatsManager.SStatsToSend.Where(s => s.SubtaskType == pSubtask).Select(s => s.Success).ToArray();
	}

	[Fact]
	public void ShadowRightThenWrong()
	{
		Play play = Open("panorama_shadow");
		// Harmless: a chunk dropped between the shadows goes back, and the Bell judges nothing yet.
		Chunk first = Object.FindObjectsOfType<Chunk>()[0];
		Vector3 origin = first.transform.position;
		Drag(play, first.models[0].gameObject, GameObject.Find("topRowSpot"));
		play.Do("click BellImg", "wait 3");
		Assert.Equal(origin, first.transform.position);
		Assert.DoesNotContain("clip: Negative", play.Text);
		// Right: every chunk onto its own shadow.
		foreach (Chunk chunk in Object.FindObjectsOfType<Chunk>())
		{
			Drag(play, chunk.models[0].gameObject, chunk.models[0].RightShadow);
		}
		play.Do("click BellImg", "wait 8");
		Assert.Equal(1, UserManager.CurrentUser.GetSkill(SubtaskType.ShadowSubtask));
		// Wrong: every chunk onto the next chunk's shadow.
		Chunk[] chunks = Object.FindObjectsOfType<Chunk>();
		for (int i = 0; i < chunks.Length; i++)
		{
			Drag(play, chunks[i].models[0].gameObject, chunks[(i + 1) % chunks.Length].models[0].RightShadow);
		}
		// The Bell rung again while the solution shows judges nothing.
		play.Do("click BellImg", "wait 1", "click BellImg", "wait 30");
		Assert.Equal(0, UserManager.CurrentUser.GetSkill(SubtaskType.ShadowSubtask));
		Assert.Single(play.Text.Split('\n'), l => l.StartsWith("clip: Negative"));
		float[] success = StatsOf("ShadowSubtask");
		Assert.Equal(2, success.Length);
		Assert.True(success[0] == 1f && success[1] < 1f);
	}

	[Fact]
	public void ShadowWithEveryOptionInOneChunkStartsAndIsJudged()
	{
		Play play = Open("panorama_shadow", false, "ShadowTask", "ShadowSubtask", "<MinInChunk>4</MinInChunk><MaxInChunk>4</MaxInChunk>");
		Chunk chunk = Assert.Single(Object.FindObjectsOfType<Chunk>());
		Drag(play, chunk.models[0].gameObject, chunk.models[0].RightShadow);
		play.Do("click BellImg", "wait 8");
		Assert.Equal(1, UserManager.CurrentUser.GetSkill(SubtaskType.ShadowSubtask));
		Assert.DoesNotContain("exception:", play.Text);
	}

	/// <summary>The task row's models whose tops are missing.</summary>
	static GameModel[] Topless()
	{
		return Object.FindObjectsOfType<GameModel>().Where(g => g.collider.enabled && g.levels.Length > 0 && g.TopLevel != null && !g.TopLevel.gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void MissingTopsRightThenWrong()
	{
		Play play = Open("panorama_missingTops", true);
		Assert.False(Economy.IsTrialVersion);
		// Right: each top onto the model it came from.
		foreach (ModelTop top in Object.FindObjectsOfType<ModelTop>())
		{
			Drag(play, top.gameObject, Topless().First(g => ModelTop.AreTwoTopsSame(g.TopLevel, top.transform)).gameObject);
		}
		play.Do("click BellImg", "wait 8");
		Assert.Equal(1, UserManager.CurrentUser.GetSkill(SubtaskType.MissingTopsSubtask));
		// Wrong: each top onto a model with the other top.
		foreach (ModelTop top in Object.FindObjectsOfType<ModelTop>())
		{
			Drag(play, top.gameObject, Topless().First(g => !ModelTop.AreTwoTopsSame(g.TopLevel, top.transform)).gameObject);
		}
		play.Do("click BellImg", "wait 1", "click BellImg", "wait 30");
		Assert.Equal(0, UserManager.CurrentUser.GetSkill(SubtaskType.MissingTopsSubtask));
		Assert.Single(play.Text.Split('\n'), l => l.StartsWith("clip: Negative"));
		float[] success = StatsOf("MissingTopsSubtask");
		Assert.Equal(2, success.Length);
		Assert.True(success[0] == 1f && success[1] < 1f);
	}

	[Fact]
	public void MissingTopsAskedForMoreTopsThanModelsHidesEveryTop()
	{
		Play play = Open("panorama_missingTops", true, "MissingTopsTask", "MissingTopsSubtask", "<HowManyTopsAreMissing>6</HowManyTopsAreMissing><MaxNumberOfConfusionTops>0</MaxNumberOfConfusionTops>");
		Assert.Equal(4, Topless().Length);
		foreach (ModelTop top in Object.FindObjectsOfType<ModelTop>())
		{
			Drag(play, top.gameObject, Topless().First(g => ModelTop.AreTwoTopsSame(g.TopLevel, top.transform)).gameObject);
		}
		play.Do("click BellImg", "wait 8");
		Assert.Equal(1, UserManager.CurrentUser.GetSkill(SubtaskType.MissingTopsSubtask));
		Assert.DoesNotContain("exception:", play.Text);
	}

	/// <summary>Copies taken from the stacks onto the platforms left to right: the remembered row
	/// shifted by pShift.</summary>
	static void RebuildRow(Play pPlay, int pShift)
	{
		GameObject[] row = ((MemoryPanoramaSubtask)App.CurrentGame.Task.CurrentSubtask).Layout.instances;
		GameObject[] platforms = Object.FindObjectsOfType<BoxCollider>().Where(c => c.name == "platform" && c.enabled).Select(c => c.gameObject).OrderBy(g => g.transform.position.x).ToArray();
		for (int i = 0; i < platforms.Length; i++)
		{
			string name = row[(i + pShift) % row.Length].name;
			Drag(pPlay, Object.FindObjectsOfType<StackOfModels>().First(s => s.name == name).gameObject, platforms[i]);
		}
	}

	[Fact]
	public void MemoryRightThenWrong()
	{
		Play play = Open("panorama_memory", true);
		play.Do("wait 10");
		RebuildRow(play, 0);
		play.Do("click BellImg", "wait 8");
		Assert.Equal(1, UserManager.CurrentUser.GetSkill(SubtaskType.MemoryPanoramaSubtask));
		play.Do("wait 10");
		RebuildRow(play, 1);
		play.Do("click BellImg", "wait 30");
		Assert.Equal(0, UserManager.CurrentUser.GetSkill(SubtaskType.MemoryPanoramaSubtask));
		float[] success = StatsOf("MemoryPanoramaSubtask");
		Assert.Equal(2, success.Length);
		Assert.True(success[0] == 1f && success[1] < 1f);
	}

	/// <summary>The current question's object on its right spot, or one on a wrong spot.</summary>
	static GameObject HooverTarget(bool pRight)
	{
		Subtask current = App.CurrentGame.Task.CurrentSubtask;
		return Object.FindObjectsOfType<HooverObject>().First(h => h.Subtask == current && (h.tag == HooverSubtask.HOOVER_RIGHT_SPOT_TAG) == pRight).gameObject;
	}

	[Fact]
	public void HooverRightThenWrong()
	{
		Play play = Open("hoover", true);
		play.Do("wait 12");
		Drag(play, HooverTarget(true), HooverTarget(true));
		play.Do("wait 20");
		Drag(play, HooverTarget(false), HooverTarget(false));
		play.Do("wait 20");
		float[] success = StatsOf("PreposHooverSubtask");
		Assert.Equal(2, success.Length);
		Assert.Contains(1f, success);
		Assert.Contains(0f, success);
	}

	[Fact]
	public void HooverObjectOfAnotherQuestionFailsTheCurrentOneAndRuinsItsOwn()
	{
		Play play = Open("hoover", true);
		play.Do("wait 12");
		Subtask current = App.CurrentGame.Task.CurrentSubtask;
		GameObject other = Object.FindObjectsOfType<HooverObject>().First(h => h.Subtask != current && h.tag == HooverSubtask.HOOVER_RIGHT_SPOT_TAG).gameObject;
		Drag(play, other, other);
		play.Do("wait 40");
		Assert.Single(play.Text.Split('\n'), l => l.StartsWith("clip: Negative"));
		Assert.Contains("scene: nivaCall", play.Text);
		// Only the question asked is saved, failed, with the time it took.
		Stats[] stats = StatsManager.SStatsToSend.Where(s => s.SubtaskType == "PreposHooverSubtask").ToArray();
		Assert.Single(stats);
		Assert.Equal(0f, stats[0].Success);
		Assert.True(stats[0].TimeOfPlay > 0f);
	}

	/// <summary>A top placed on its model keeps it while another top is dragged over it.</summary>
	[Fact]
	public void MissingTopsPlacedTopKeepsItsModelWhenAnotherPassesOver()
	{
		Play play = Open("panorama_missingTops", true);
		ModelTop[] tops = Object.FindObjectsOfType<ModelTop>();
		GameModel model = Topless().First(g => ModelTop.AreTwoTopsSame(g.TopLevel, tops[0].transform));
		Drag(play, tops[0].gameObject, model.gameObject);
		// A top whose collider is a trigger, as a model's is, dragged over the placed one.
		tops[1].collider.isTrigger = true;
		Drag(play, tops[1].gameObject, tops[0].gameObject);
		Assert.Equal(model, tops[0].GameModel);
	}

	/// <summary>The task's shuffle keeps every subtask and drops null ones ("-"), wherever they lie.</summary>
	[Theory]
	[InlineData("-s")]
	[InlineData("s--")]
	public void HooverShuffleDropsNullSubtasks(string pSlots)
	{
		new Play();
		Subtask live = new PreposHooverSubtask();
		Subtask[] slots = pSlots.Select(c => c == '-' ? null : live).ToArray();
		System.Threading.Tasks.Task<Subtask[]> shuffle = System.Threading.Tasks.Task.Run(() => new HooverTask().ShuffleArray(slots));
		Assert.True(shuffle.Wait(5000));
		Assert.Equal(new[] { live }, shuffle.Result);
	}

	[Theory]
	[InlineData("top_house_0", 0.5f, 1.005f, true)]
	[InlineData("top_house_1", 0f, 1f, false)]
	[InlineData("top_house_0", 90f, 1f, false)]
	[InlineData("top_house_0", 0f, 1.5f, false)]
	public void TopFitsByNameAngleAndScale(string pName, float pAngle, float pScale, bool pSame)
	{
		new Play();
		Transform missing = new GameObject("top_house_0").transform;
		Transform option = new GameObject(pName).transform;
		option.rotation = Quaternion.Euler(0f, pAngle, 0f);
		option.localScale = Vector3.one * pScale;
		Assert.Equal(pSame, ModelTop.AreTwoTopsSame(missing, option));
	}

	[Theory]
	[InlineData(new[] { "a", "b", "c" }, new[] { "a", "b", "c" }, 3)]
	[InlineData(new[] { "c", "b", "a" }, new[] { "a", "b", "c" }, 1)]
	[InlineData(new[] { "b", "c", "a" }, new[] { "a", "b", "c" }, 0)]
	public void MemoryRowIsComparedLeftToRight(string[] pRow, string[] pRemembered, int pCorrect)
	{
		new Play();
		FlipDesk desk = new GameObject("FlipDesk").AddComponent<FlipDesk>();
		// Placed from the right: the desk orders them by position.
		for (int i = pRow.Length - 1; i >= 0; i--)
		{
			GameObject go = new GameObject(pRow[i]);
			go.transform.position = new Vector3(i, 0f, 0f);
			desk.AddModel(go.AddComponent<RememberedModel>());
		}
		int correct;
		bool same = desk.SamePattern(pRemembered.Select(n => new GameObject(n)).ToArray(), out correct);
		Assert.Equal(pCorrect, correct);
		Assert.Equal(pCorrect == pRemembered.Length, same);
	}

	[Fact]
	public void MultiMoverAllAtOnceEndsWhenTheLastMoverEnds()
	{
		Play play = new Play().Do("wait 20");
		MultiMover multi = new GameObject("multi").AddComponent<MultiMover>();
		bool finished = false;
		multi.Init(m => finished = true);
		// The first mover is the slow one: the second has finished before the watch reaches it.
		foreach (float speed in new[] { 1f, 3f })
		{
			SimpleMover mover = new GameObject("mover").AddComponent<SimpleMover>();
			mover.Init(mover.transform, Vector3.one, speed);
			multi.Movers.AddLast(mover);
		}
		multi.Play(MultiMover.MoveType.AllAtOnce);
		play.Do("wait 2");
		Assert.True(finished);
	}
}
