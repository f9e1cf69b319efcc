using System;
using UnityEngine;

/// <summary>
/// Plays the game as the built app does: loads scene "start" and steps frames, reading one command a
/// line from standard input. The data folder is the setting PLAYER_DATA (default ./playerdata).
/// </summary>
static class Program
{
	static int Main()
	{
		string data = Environment.GetEnvironmentVariable("PLAYER_DATA");
		if (!string.IsNullOrEmpty(data))
		{
			Host.DataPath = data;
		}
		Player player = new Player(System.Console.Out);
		player.Start();
		string line;
		while (!player.HasQuit && (line = System.Console.ReadLine()) != null)
		{
			player.Execute(line);
		}
		return 0;
	}
}
