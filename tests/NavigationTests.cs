using System.Linq;
using UnityEngine;
using Xunit;

public class NavigationTests
{
	/// <summary>A new user, with pFull the whole content bought; then the scene loaded as the game's
	/// flow does, and the first instruction waited out.</summary>
	static Play Open(string pScene, bool pFull = false)
	{
		Play play = Play.WithUser(pFull);
		App.LoadScene(pScene);
		play.Do("wait 12");
		return play;
	}

	static FieldPosition At { get { return NavigationAvatar.INSTANCE.Position; } }

	static void Step(Play pPlay, FieldPosition pTo)
	{
		pPlay.Do("drag Puppy Cell_" + pTo.x + "_" + pTo.z, "wait 1");
	}

	/// <summary>Walks the maze by the tiles nearer to the exit.</summary>
	static void WalkToFinish(Play pPlay)
	{
		PlayField field = PlayField.INSTANCE;
		for (int i = 0; i < 40 && !At.Equals(field.FinishPosition); i++)
		{
			Atom here = field.GetAtom(At);
			Atom next = Directions.Absolute.Select(d => here.Neighbour(d)).First(a => a != null && a.DistanceToFinish == here.DistanceToFinish - 1);
			Step(pPlay, next.position);
		}
	}

	[Fact]
	public void MazeIsWalkedToTheExitAndStepsSetTheSkill()
	{
		Play play = Open("navigation_maze");
		Assert.Equal(new FieldPosition(0, 0), At);
		Assert.Equal(11, PlayField.INSTANCE.GetAtom(At).DistanceToFinish);
		ArrowPointsToExit();
		// Two wrong steps (into the dead end and back), then a drop on the same tile.
		Step(play, new FieldPosition(1, 0));
		Step(play, new FieldPosition(0, 0));
		play.Do("touch Puppy", "wait 1");
		Assert.Equal(new FieldPosition(0, 0), At);
		Step(play, new FieldPosition(0, 1));
		ArrowPointsToExit();
		WalkToFinish(play);
		play.Do("wait 10");

		// 13 steps against 11 optimal is under 1.2 times: the skill rises by 2.
		Assert.Equal(2, UserManager.CurrentUser.GetSkill(SubtaskType.MazeNavigationSubtask));
		Assert.DoesNotContain("exception:", play.Text);
	}

	/// <summary>The minimap arrow is shown on the minimap's edge, on the side of the exit.</summary>
	static void ArrowPointsToExit()
	{
		MinimapArrow arrow = Singleton<NavigationMinimap>.INSTANCE.Arrow;
		Assert.True(arrow.Arrow3D.activeInHierarchy);
		Vector3 toArrow = arrow.transform.position - NavigationAvatar.INSTANCE.Trans.position;
		Vector3 toExit = new Vector3(PlayField.INSTANCE.FinishPosition.x - At.x, 0f, PlayField.INSTANCE.FinishPosition.z - At.z);
		toArrow.y = 0f;
		Assert.True(Vector3.Distance(toArrow.normalized, toExit.normalized) < 0.1f);
	}

	static VoiceNavigationSubtask Voice { get { return (VoiceNavigationSubtask)NavigationGame.INSTANCE.Task.CurrentSubtask; } }

	/// <summary>One step onto a street tile beside the puppy that is not the next path tile: the
	/// feedback is negative and the puppy goes back.</summary>
	static void WrongStep(Play pPlay)
	{
		FieldPosition start = new FieldPosition(At);
		Atom here = PlayField.INSTANCE.GetAtom(At);
		Atom wrong = Directions.Absolute.Select(d => here.Neighbour(d)).First(a => a != null && a.tile.tag == "green" && a != Voice.Pathway.Current.Next.Value);
		int negative = Count(pPlay, "clip: Negative");
		Step(pPlay, wrong.position);
		pPlay.Do("wait 2");
		Assert.Equal(negative + 1, Count(pPlay, "clip: Negative"));
		Assert.Equal(start, At);
	}

	static int Count(Play pPlay, string pLine)
	{
		return pPlay.Text.Split('\n').Count(l => l.StartsWith(pLine));
	}

	/// <summary>Follows the spoken path tile by tile, after each instruction has been said, until the
	/// subtask reaches the finish.</summary>
	static void WalkChains(Play pPlay)
	{
		VoiceNavigationSubtask subtask = Voice;
		for (int i = 0; i < 300 && !subtask.IsFinished; i++)
		{
			if (PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishAllAudio > 0 || subtask.Pathway.Current.Next == null)
			{
				pPlay.Do("wait 1");
				continue;
			}
			Step(pPlay, subtask.Pathway.Current.Next.Value.position);
		}
		Assert.True(subtask.IsFinished);
	}

	[Theory]
	[InlineData("navigation_voice")]
	[InlineData("howToNavigate")]
	public void VoiceNavigationIsWalkedByTheSpokenChain(string pScene)
	{
		Play play = Open(pScene, true);
		Assert.Contains("clip: NavigationGame_Command_", play.Text);
		WrongStep(play);
		WalkChains(play);
		play.Do("wait 8");

		Assert.Contains("scene: main", play.Text);
		Assert.DoesNotContain("exception:", play.Text);
	}

	/// <summary>The spoken chain walked to its end, then at once, before the next chain is chosen, a
	/// move to another tile: a wrong step, and the puppy goes back.</summary>
	[Fact]
	public void StepBeforeTheNextChainIsAWrongStep()
	{
		Play play = Open("navigation_voice", true);
		VoiceNavigationSubtask subtask = Voice;
		for (int i = 0; i < 100 && subtask.Pathway.Current.Next != null; i++)
		{
			play.Do("wait 1");
			if (PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishAllAudio <= 0)
			{
				FieldPosition next = subtask.Pathway.Current.Next.Value.position;
				play.Do("drag Puppy Cell_" + next.x + "_" + next.z);
			}
		}
		Assert.False(subtask.IsFinished);
		FieldPosition end = new FieldPosition(At);
		Atom here = PlayField.INSTANCE.GetAtom(At);
		Atom other = Directions.Absolute.Select(d => here.Neighbour(d)).First(a => a != null && a.tile.tag == "green");
		int negative = Count(play, "clip: Negative");
		NavigationAvatar.INSTANCE.UserMoveAvatar(other.position);
		play.Do("wait 8");
		Assert.Equal(negative + 1, Count(play, "clip: Negative"));
		Assert.Equal(end, At);
	}

	/// <summary>In map mode the first focus is over the avatar's 5-tile block, and each block edge
	/// shifts the camera along the ground at the same height.</summary>
	[Theory]
	[InlineData(new[] { 6, 2 }, 7f, 2f)]
	[InlineData(new[] { 2, 0, 4, 0, 5, 4 }, 6f, 6f)]
	public void MapCameraFollowsTheAvatarsBlock(int[] pMoves, float pX, float pZ)
	{
		Play play = Open("navigation_maze");
		NavigationFollowCamera camera = NavigationGame.INSTANCE.cameraMover;
		for (int i = 0; i < pMoves.Length; i += 2)
		{
			NavigationAvatar.INSTANCE.Position = new FieldPosition(pMoves[i], pMoves[i + 1]);
			camera.FocusCameraMap();
		}
		play.Do("wait 16");
		Assert.True(Vector3.Distance(new Vector3(pX, camera.cameraHeight, pZ), camera.transform.position) < 0.01f, camera.transform.position.ToString());
	}

	/// <summary>The town playfield on its own, as a subtask makes it from its prefab.</summary>
	static PlayField Town()
	{
		new Play();
		PlayField field = ((GameObject)Object.Instantiate(Resources.Load("Navigation/Town"))).GetComponent<PlayField>();
		return field;
	}

	// Town rows from z = 0: "...B...", ".H.H.H.", "......." and so on; houses on odd x and z.
	[Theory]
	[InlineData(NavCmdType.GoStraight, 0, 2, AbsDirection.EAST, NavCmdType.NONE, true)]
	[InlineData(NavCmdType.TurnLeft, 1, 2, AbsDirection.EAST, NavCmdType.NONE, false)]
	[InlineData(NavCmdType.TurnLeft, 2, 2, AbsDirection.EAST, NavCmdType.NONE, true)]
	[InlineData(NavCmdType.TurnAroundAndGo, 0, 2, AbsDirection.EAST, NavCmdType.NONE, false)]
	[InlineData(NavCmdType.FirstStreetLeft, 1, 2, AbsDirection.EAST, NavCmdType.NONE, true)]
	[InlineData(NavCmdType.GoAcrossBridge, 1, 0, AbsDirection.EAST, NavCmdType.NONE, true)]
	[InlineData(NavCmdType.GoAcrossBridge, 0, 2, AbsDirection.EAST, NavCmdType.NONE, false)]
	[InlineData(NavCmdType.ThenGoStraight, 0, 2, AbsDirection.EAST, NavCmdType.GoStraight, false)]
	[InlineData(NavCmdType.ThenGoStraight, 0, 2, AbsDirection.EAST, NavCmdType.TurnLeft, true)]
	public void CommandCanBeUsedWhereItsTilesFit(NavCmdType pType, int pX, int pZ, AbsDirection pFacing, NavCmdType pPrev, bool pExpected)
	{
		PlayField field = Town();
		Command cmd = NavCmdSetManager.GetCmd(pType);
		Assert.Equal(pExpected, cmd.CanBeUsed(new MockUpAvatar(new FieldPosition(pX, pZ), pFacing), field, pPrev));
	}

	[Fact]
	public void TurnBeforeBridgeLeadsFromTheTileAfterTheAvatar()
	{
		PlayField field = Town();
		MockUpAvatar avatar = new MockUpAvatar(new FieldPosition(1, 0), AbsDirection.EAST);
		Command cmd = NavCmdSetManager.GetCmd(NavCmdType.ThenBeforeBridgeLeft);
		Assert.True(cmd.CanBeUsed(avatar, field, NavCmdType.GoStraight));

		Pathway path = new Pathway();
		path.Add(field.GetAtom(avatar.Position));
		path.Add(cmd, field, avatar);
		Assert.Equal(new[] { "[1, 0]", "[2, 0]", "[2, 1]" }, path.First.List.Select(a => a.position.ToString()).ToArray());
	}

	/// <summary>The skill rises only above 90 % right steps and falls only below 60 %.</summary>
	[Theory]
	[InlineData(10, 10, 7)]
	[InlineData(9, 10, 5)]
	[InlineData(6, 10, 5)]
	[InlineData(5, 10, 2)]
	public void VoiceSkillFollowsTheShareOfRightSteps(int pRight, int pSteps, int pSkill)
	{
		new Play();
		UserManager.CurrentUser.SetSkill(SubtaskType.VoiceNavigationSubtask.ToString(), 5);
		VoiceNavigationSubtask subtask = new VoiceNavigationSubtask { Task = new VoiceNavigationTask(), Played = pSteps, Successful = pRight };
		subtask.Finished();
		Assert.Equal(pSkill, UserManager.CurrentUser.GetSkill(SubtaskType.VoiceNavigationSubtask));
	}
}
