using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class NavigationTests
{
	/// <summary>Starts the player, makes a user, and (with pFull) raises the test's own purchase;
	/// then loads the scene as the game's flow does and waits for the first instruction to end.</summary>
	static Play Open(string pScene, bool pFull = false)
	{
		Play play = new Play().Do("wait 20");
		System.IO.File.WriteAllText("/tmp/navx/probe.txt", (Directions.Absolute == null) + " " + (Economy.WholeContentItem == null));
		User user = new User("Ema", "noImg", true, System.DateTime.UtcNow, 1800f);
		UserManager.SUsers.AddFirst(user);
		UserManager.CurrentUser = user;
		if (pFull)
		{
			Soomla.Store.StoreEvents.RaiseMarketPurchase(Economy.WholeContentItem, "", new Dictionary<string, string>());
			play.Do("wait 3");
		}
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
		// Two wrong steps (into the dead end and back), then a drop on the same tile.
		Step(play, new FieldPosition(1, 0));
		Step(play, new FieldPosition(0, 0));
		play.Do("touch Puppy", "wait 1");
		Assert.Equal(new FieldPosition(0, 0), At);
		WalkToFinish(play);
		play.Do("wait 10");
		System.IO.File.WriteAllText("/tmp/navx/maze.txt", play.Text);

		// 13 steps against 11 optimal is under 1.2 times: the skill rises by 2.
		Assert.Equal(2, UserManager.CurrentUser.GetSkill(SubtaskType.MazeNavigationSubtask));
		Assert.DoesNotContain("exception:", play.Text);
		System.IO.File.WriteAllText("/tmp/navx/maze.txt", play.Text);
	}
}
