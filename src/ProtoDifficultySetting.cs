using UnityEngine;
using System.Collections.Generic;

public class ProtoDifficultySetting : FirstScript
{
	[HideInInspector]
	public int SubtasksGeneratedCnt;

	public bool ShouldUseForGenerating = true;

	public string SettingIdentificator = "generated_";

	// Use this for initialization
	void Start ()
	{
		
	}	

	/// <summary>
	/// Gets the initiated subtasks from this totaly abstract container that caches
	/// some data for proper generation of task
	/// </summary>
	/// <returns>The initiated subtasks.</returns>
	public virtual List<Subtask> GetInitiatedSubtasks()
	{
		return new List<Subtask> ();
	}

	public string TrimTheResourceAssetPath(string pAssetPath)
	{
		// The match is case-sensitive, so only lower-case paths are trimmed, e.g.
		// "assets/resources/a/b.prefab" becomes "a/b", as Resources.Load expects.
		pAssetPath = pAssetPath.Replace ("assets/resources/", string.Empty);
		pAssetPath = pAssetPath.Replace (".prefab", string.Empty);

		return pAssetPath;
	}
}
