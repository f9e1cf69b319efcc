/*
 * One main-scene variant: its scene type, the lines to speak, a prompt flag and the objects to
 * toggle. Activation runs before deactivation and skips null entries, so an object listed in both
 * arrays ends inactive.
 */
using UnityEngine;

public class MainSceneSetting : FirstScript
{
	public PlaySceneType PlaySceneType;
	public string[] CharacterLinesKeys;
	public GameObject[] ActivateObjects;
	public GameObject[] DeactivateObjects;
	public bool PromptToContinue = true;
	
	public void SetSceneGameObjectActivation()
	{
		for (int i = 0; i < ActivateObjects.Length; i++)
		{
			if (ActivateObjects[i] != null)
			{
				ActivateObjects[i].SetActive(true);
			}
		}
		for (int i = 0; i < DeactivateObjects.Length; i++)
		{
			if (DeactivateObjects[i] != null)
			{
				DeactivateObjects[i].SetActive(false);
			}
		}
	}
}
