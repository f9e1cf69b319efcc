/*
 * Start destroys this component, so none of these settings are read by the code here.
 */
using UnityEngine;

public class DirectorNavigation : FirstScript
{
	public string SceneNameToLoad = string.Empty;
    public float GameSpeed = 1f;
    public bool NormalSpeedNOW;
    public bool LoadSceneNOW;

    public string[] TmpSceneList;

	void Start ()
	{
        Destroy(this);
	}
}
