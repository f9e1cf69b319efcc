/*
 * On Awake, picks the setting whose type matches SceneManager.RequestedScene, hands it to the main
 * scene script, then deactivates the DeactivateOnAwake objects.
 */
using UnityEngine;

public class MainSceneSettingManager : FirstScript
{
	public MainSceneSetting[] Settings;
	public GameObject[] DeactivateOnAwake;
	public TheMainScene SceneScript;
	public int DevSceneIndex = -1;
	
	private void Awake()
	{
		SetTheSetting();
		SetActiveObjects(false);
	}
	
	public void SetTheSetting()
	{
		// Settings[1] is the fallback when no type matches, so the array needs at least two
		// entries.
		SceneScript.TheSetting = Settings[1];
		PlaySceneType type = SceneManager.RequestedScene;
		for(int i = 0; i < Settings.Length; i++)
		{
			if(Settings[i].PlaySceneType == type)
			{
				SceneScript.TheSetting = Settings[i];
				break;
			}
		}
	}
	
	public void SetActiveObjects(bool pActive)
	{
		for(int i = 0; i < DeactivateOnAwake.Length; i++)
		{
			if(DeactivateOnAwake[i] != null)
			{
				DeactivateOnAwake[i].SetActive(pActive);
			}
		}
	}
}
