/*
 * Scene stepping forward and back, plus scene type and story index.
 */
using UnityEngine;

public interface IPlayScene
{
	void GoToNextScene ();
	void GoToPrevScene ();
	PlaySceneType GetType ();
	int GetStoryIndex ();
}
