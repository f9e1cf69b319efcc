/*
 * Contract for a game: its Task, GameType, FirstScript and end-of-task callback.
 */
using UnityEngine;

public interface IGame
{
	Task Task { get; }
	GameType GameType { get; }
    FirstScript This { get; }

	void OnTaskEnd ();
}
