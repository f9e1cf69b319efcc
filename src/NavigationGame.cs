/*
 * Scene entry for the navigation game. It registers itself as the current game on Awake, then in
 * Start records the scene and shows a loading object for half a second before building the task.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Games/Navigation/Navigation Game")]
public class NavigationGame : Game<NavigationGame>
{
    public const bool TestFlag = false;
    public GameObject Loading;
	public string TownName = "Town";
    public Vector2 start;
    public NavigationAvatar Avatar;
    
    public NavigationFollowCamera cameraMover;

    protected override void Awake()
    {
        base.Awake();
        App.CurrentGame = Singleton<NavigationGame>.INSTANCE;
        mGameType = GameType.NavigationGame;
    }

	IEnumerator Start()
	{
	 
		Init();
		UserManager.CurrentUser.LastGameScene = Application.loadedLevelName;
		Loading.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        DeserializeTask();
		CreateTask ();
		Loading.SetActive(false);
	}
}
