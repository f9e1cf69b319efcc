/*
 * Loads the main scene two seconds after Start; the empty Awake override keeps the base Awake from
 * running.
 */
using UnityEngine;

public class LoadingScene : PlayScene<LoadingScene>
{
	public LoadingScene ()
	{
	}
	
    protected override void Awake()
    {
    }

    protected override void Start()
    {
        base.Start();
        Invoke(GO_TO_NEXT_SCENE_METHOD, 2f);
    }

    public override void GoToNextScene()
    {
        Application.LoadLevel("main");
    }
}
