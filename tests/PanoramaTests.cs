using System.Linq;
using UnityEngine;
using Xunit;

public class PanoramaTests
{
	/// <summary>A new user, then the game's own scene load, as the hub does.</summary>
	static Play Open(string pScene)
	{
		Play play = new Play().Do("wait 20", "type Ema", "click Holka", "click Uložit", "wait 3");
		App.LoadScene(pScene);
		play.Do("wait 8");
		return play;
	}

	/// <summary>A touch from one object's screen point to another's, as the player's drag does, for
	/// objects that share a name.</summary>
	static void Drag(Play pPlay, GameObject pFrom, GameObject pTo)
	{
		Vector3 from = Camera.main.WorldToScreenPoint(pFrom.collider.bounds.center);
		Vector3 to = Camera.main.WorldToScreenPoint(pTo.collider.bounds.center);
		Host.Touch(TouchPhase.Began, from);
		pPlay.Player.Run(Host.FrameTime);
		for (int i = 1; i <= 10; i++)
		{
			Host.Touch(TouchPhase.Moved, Vector3.Lerp(from, to, i / 10f));
			pPlay.Player.Run(Host.FrameTime);
		}
		Host.Touch(TouchPhase.Ended, to);
		pPlay.Player.Run(2 * Host.FrameTime);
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
}
