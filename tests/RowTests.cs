using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The four Row games, played through the player's commands after the scene is requested
/// as the hub requests it.</summary>
public class RowTests : IDisposable
{
	const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>Leaves a fresh start behind, not the content bought here.</summary>
	public void Dispose()
	{
		new Play();
	}

	/// <summary>A new user, with pBuy the full content bought, then the scene requested.</summary>
	static Play Row(PlaySceneType pScene, bool pBuy)
	{
		Play play = Play.WithUser(pBuy);
		SceneManager.RequestToLoad(pScene);
		return play.Do("wait 8");
	}

	static T Current<T>() where T : Subtask
	{
		return (T)App.CurrentGame.Task.CurrentSubtask;
	}

	static T Field<T>(object pObject, string pName)
	{
		return (T)pObject.GetType().GetField(pName, Private).GetValue(pObject);
	}

	static int Skill(string pSubtaskType)
	{
		return UserManager.CurrentUser.GetSkill(pSubtaskType);
	}

	/// <summary>The end: the task's and both subtasks' stats in the to-send file (one right, one
	/// wrong with pWrong success), then the user's checkpoint (main) is loaded.</summary>
	static void AssertEnd(Play pPlay, string pTask, string pSubtask, float pWrong = 0f)
	{
		pPlay.Do("wait 20");
		Assert.Contains("scene: main", pPlay.Text);
		List<Stats> stats = DataManager.LoadListFromBinFile<Stats>(Path.Combine(pPlay.DataPath, "spatialOrientation/stats/sts.bst"));
		Assert.Equal(new[] { 0.5f, 1f, pWrong }, stats.Where(s => s.TaskType == pTask).Select(s => s.Success));
		Assert.Equal(new[] { pSubtask, pSubtask }, stats.Where(s => s.TaskType == pTask && s.SubtaskType != null).Select(s => s.SubtaskType));
		Assert.DoesNotContain("exception:", pPlay.Text);
	}

	[Fact]
	public void SelectRowRightThenWrong()
	{
		Play play = Row(PlaySceneType.RowSelect, true);
		Assert.Contains("clip: RowGame_SelectRowTask_Instruction", play.Text);

		play.Do("touch SubtaskSelectRowSubtask/" + Current<SelectRowSubtask>().mRightObject.name, "wait 8");
		Assert.Contains("clip: Positive", play.Text);
		Assert.Equal(1, Skill("SelectRowSubtask"));

		SelectRowSubtask second = Current<SelectRowSubtask>();
		string wrong = second.modelsTypes.Select(Path.GetFileName).First(n => n != second.mRightObject.name);
		play.Do("touch SubtaskSelectRowSubtask/" + wrong, "wait 6");
		Assert.Contains("clip: Negative", play.Text);
		Assert.Contains("clip: RowGame_Solution_ThisBelongsToOthers", play.Text);
		Assert.Equal(0, Skill("SelectRowSubtask"));
		AssertEnd(play, "SelectRowTask", "SelectRowSubtask");
	}

	/// <summary>Turns the cage by a horizontal drag that starts on it: half a degree per pixel.</summary>
	static void TurnCage(Play pPlay, float pDegrees)
	{
		Vector3 from = Camera.main.WorldToScreenPoint(GameObject.Find("CraneCage").collider.bounds.center);
		Vector3 to = from - new Vector3(pDegrees * 2f, 0f, 0f);
		Host.Touch(TouchPhase.Began, from);
		pPlay.Player.Run(0.04f);
		Host.Touch(TouchPhase.Moved, to);
		pPlay.Player.Run(0.04f);
		Host.Touch(TouchPhase.Ended, to);
		pPlay.Do("wait 2");
	}

	[Fact]
	public void RotateRightThenWrong()
	{
		Play play = Row(PlaySceneType.RowRotate, true);
		Assert.Contains("clip: RowGame_RotateTask_YouCanRotate", play.Text);

		Transform cage = GameObject.Find("CraneCage").transform;
		TurnCage(play, -cage.localEulerAngles.y);
		Assert.Equal(0f, cage.localEulerAngles.y, 1f);
		play.Do("drag CraneCage TouchDownReceptor", "wait 8");
		Assert.Contains("clip: Positive", play.Text);
		Assert.Equal(1, Skill("RotateSubtask"));

		play.Do("click BellImg", "wait 7");
		Assert.Contains("clip: RowGame_RotateTask_Solution_IWillRotate", play.Text);
		List<GameObject> arrows = Field<List<GameObject>>(Current<RotateSubtask>(), "mSolutionArrows");
		Assert.NotEmpty(arrows);
		Assert.All(arrows, a => Assert.True(a.activeInHierarchy));
		Assert.Equal(0, Skill("RotateSubtask"));
		AssertEnd(play, "RotateRowTask", "RotateSubtask");
	}

	/// <summary>Drags the parts of the removed building onto the site, bottom up.</summary>
	static void Build(Play pPlay, IEnumerable<string> pParts)
	{
		foreach (string part in pParts)
		{
			pPlay.Do("drag ComponentParent/" + part + " ConstructedModel", "wait 0.5");
		}
	}

	[Fact]
	public void ConstructInTheTrialRightThenWrong()
	{
		Play play = Row(PlaySceneType.RowConstruct, false);
		Assert.True(Economy.IsTrialVersion);
		Assert.Contains("clip: RowGame_ConstructTask_Instruction", play.Text);

		GameModel chosen = Field<GameModel>(Current<ConstructSubtask>(), "mChosenModel");
		Build(play, chosen.levels.Select(l => l.name));
		Assert.Equal(chosen.levels.Length, GameObject.Find("ConstructedModel").GetComponent<ConstructedModel>().Components.Count);
		play.Do("click BellImg", "wait 8");
		Assert.Contains("clip: Positive", play.Text);
		Assert.Equal(1, Skill("ConstructSubtask"));

		chosen = Field<GameModel>(Current<ConstructSubtask>(), "mChosenModel");
		play.Do("touch bottomRowSpot");
		Assert.DoesNotContain("clip: Negative", play.Text);
		Build(play, chosen.levels.Take(1).Select(l => l.name));
		play.Do("click BellImg", "wait 6");
		Assert.Contains("clip: Negative", play.Text);
		Assert.Contains("clip: Game_Solution_LookThisIsCorrect", play.Text);
		Assert.Equal(0, Skill("ConstructSubtask"));
		// The bottom part was right: one of the levels counts as successful.
		AssertEnd(play, "ConstructTask", "ConstructSubtask", 1f / chosen.levels.Length);
	}

	/// <summary>Touching a lower part while the top part cannot go back onto the part under it
	/// leaves the stack as it was.</summary>
	[Fact]
	public void ConstructTouchingALowerPartKeepsTheStack()
	{
		Play play = Row(PlaySceneType.RowConstruct, false);
		string[] parts = Field<GameModel>(Current<ConstructSubtask>(), "mChosenModel").levels.Select(l => l.name).ToArray();
		// A right half stays on top of the part placed after it; the roof takes nothing above it.
		GameObject.Find("ComponentParent/" + parts[0]).GetComponent<ConstructionComponent>().Type = ConstructionComponent.CompositionType.RightCentralHalves;
		Build(play, parts);
		// The roof, touched above the ground part that it overlaps.
		Vector3 roof = Camera.main.WorldToScreenPoint(GameObject.Find("ComponentParent/" + parts[1]).transform.position + new Vector3(0f, 0.3f, 0f));
		Host.Touch(TouchPhase.Began, roof);
		play.Player.Run(0.04f);
		Host.Touch(TouchPhase.Ended, roof);
		play.Do("wait 1");
		Assert.Equal(2, GameObject.Find("ConstructedModel").GetComponent<ConstructedModel>().Components.Count);
	}

	static GameObject Level(string pName, bool pCollider)
	{
		GameObject level = new GameObject(pName);
		if (pCollider)
		{
			level.AddComponent<BoxCollider>();
		}
		return level;
	}

	/// <summary>The model generator stacks its level templates, also those without a collider: a
	/// ground without one under a roof with or without one.</summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void GeneratorComposesLevelsWithoutColliders(bool pRoof)
	{
		new Play();
		Host.RegisterPrefab("generator/ground/g", () => Level("g", false));
		Host.RegisterPrefab("generator/roof/r", () => Level("r", pRoof));
		GameModelGenerator generator = new GameObject("generator").AddComponent<GameModelGenerator>();
		generator.NameTemplate = "generated";
		generator.PathToRoot = "generator";
		generator.FutureLevels = new[] { new ModelLevelSeed { PathToLevelType = "ground" }, new ModelLevelSeed { PathToLevelType = "roof" } };
		generator.Generate();
		Assert.Equal(new[] { "g", "r" }, GameObject.Find("generated0").GetComponent<GameModel>().levels.Select(l => l.name));
	}

	static GameModel OddBuilding()
	{
		return GameObject.Find("SubtaskMistakeSubtask").transform.Cast<Transform>().Select(t => t.GetComponent<GameModel>()).First(m => m != null && m.gameObject.activeSelf);
	}

	[Fact]
	public void MistakeRightThenWrong()
	{
		Play play = Row(PlaySceneType.RowMistake, true);
		Assert.Contains("clip: RowGame_MistakeRowTask_Instruction", play.Text);

		GameModel odd = OddBuilding();
		Assert.All(odd.levels, l => Assert.True(l != null));
		play.Do("touch SubtaskMistakeSubtask/" + odd.name, "wait 8");
		Assert.Contains("clip: Positive", play.Text);
		Assert.Equal(1, Skill("MistakeSubtask"));

		odd = OddBuilding();
		GameModel other = UnityEngine.Object.FindObjectsOfType<GameModel>().First(m => m.name != odd.name && m.transform.parent.GetComponent<Layout>() != null);
		play.Do("touch " + other.transform.parent.name + "/" + other.name, "wait 12");
		Assert.Contains("clip: Negative", play.Text);
		Assert.Contains("clip: RowGame_Solution_ThisBelongsToOthers_Low", play.Text);
		Assert.Equal(0, Skill("MistakeSubtask"));
		AssertEnd(play, "MistakeRowTask", "MistakeSubtask");
	}

	/// <summary>The trial registers no other row game: a request for one ends in the trial's hub.</summary>
	[Fact]
	public void UnpaidStoreKeepsTheOtherRowGamesShut()
	{
		Play play = Row(PlaySceneType.RowSelect, false);

		Assert.Equal(PlaySceneType.MainTrial, SceneManager.RequestedScene);
		Assert.Equal("scene: main", play.Text.Split('\n').Last(l => l.StartsWith("scene: ")).Trim());
	}

	/// <summary>The house faces the row when its turn is within 44 degrees of the row's, across 360.</summary>
	[Theory]
	[InlineData(40f, true)]
	[InlineData(-40f, true)]
	[InlineData(50f, false)]
	public void RotateAcceptsWithinTolerance(float pOff, bool pRight)
	{
		Play play = Row(PlaySceneType.RowRotate, true);
		GameObject.Find("CraneCage").transform.localRotation = Quaternion.Euler(0f, pOff, 0f);

		play.Do("click BellImg", "wait 6");

		Assert.Contains(pRight ? "clip: Positive" : "clip: Negative", play.Text);
	}

	/// <summary>Skill 0-2 reads the Low file, 3-5 Medium, 6-8 High; each has a row of its length.</summary>
	[Theory]
	[InlineData(2, "Low", 4)]
	[InlineData(3, "Medium", 6)]
	[InlineData(6, "High", 8)]
	public void SkillChoosesTheLevelFile(int pSkill, string pLevel, int pRowLength)
	{
		Play play = Row(PlaySceneType.RowConstruct, false);
		UserManager.CurrentUser.SetSkill("ConstructSubtask", pSkill);

		ConstructSubtask subtask = (ConstructSubtask)Current<ConstructSubtask>().AdjustToSkill();

		Assert.StartsWith("ConstructSubtask_" + pLevel + "_", subtask.SettingIdentifier);
		Assert.EndsWith("_" + pRowLength, subtask.layoutResPath);
	}

	/// <summary>The generator numbers its subtasks on across its possible layouts.</summary>
	[Fact]
	public void DifficultySettingNumbersSubtasksAcrossLayouts()
	{
		new Play();
		ReplacingTaskDifficultySetting setting = new GameObject("setting").AddComponent<ReplacingTaskDifficultySetting>();
		setting.MakeCombinationsNotMerge = false;
		setting.ModelTypesToCombine = new ReplacingTaskDifficultySetting.GameObjContainer[0];
		setting.PossibleLayouts = new[] { new GameObject("a").AddComponent<Layout>(), new GameObject("b").AddComponent<Layout>() };

		Assert.Equal(new[] { "generated_0", "generated_1" }, setting.GetInitiatedSubtasks().Select(s => s.SettingIdentifier));
	}
}
