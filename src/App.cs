/*
 * App keeps one persistent instance that starts the managers, tracks whether a game is being
 * played and pauses or resumes time and audio. It also routes every scene change. LoadScene(name,
 * fade) stores the target, and when fading, the Fader fades to black and then calls the
 * parameterless LoadScene. That call saves stats and the user, may redirect to "switchUser" once
 * the daily limit is passed, resets the audio, touch and scene managers, and loads the level. Quit
 * and OnApplicationPause persist users and stats before the app leaves.
 */
using UnityEngine;
using SmartLocalization;
using System;

[AddComponentMenu("Scripts/App")]
public class App : PersistentSingleton<App> {
	// Should not be mistakenly left turned off
	public const bool DEV_MODE = false;
	public const bool SAVE_STATS_TO_DEVICE = false;
	public const bool DAY_PLAY_LIMIT_ON = true;
	public const bool TIME_LIMITED_RELEASE = false;
	public const bool REMOVE_STORE_UNLOCK_CONTENT = false;

	public static DateTime     TimeLimit_IMPORTANT = new DateTime(2017, 12, 25); // Date for next launch version
	public const  string       APP_DIRECTORY_PATH  = "spatialOrientation/";
	public const  float        EPSILON             = 0.0000001f;
	public const  string       APP_VERSION         = "1.1,27.5.2017";
	public const  string       APP_CODE            = "spa";
	
	public GameObject	referenceObject;
	private static bool            sInGame = false;
	public  static bool            Paused  = false;
	private static IGame           sCurrentGame;
	public  static string          LastScene = "start";
	
	private string  mSceneToLoad = "main";
	
	#region Assets
	public static LanguageManager Language{ get{ return LanguageManager.Instance; } }
	#endregion Assets

	#region Properties
	
	/// <summary>
	/// The timer starts or stops only when the value actually changes. Every assignment of true,
	/// even a repeated one, restarts the timer and locks the parental gate.
	/// </summary>
	public static bool InGame{
		get{ return sInGame; }
		set{
			// In-game playing indicator
			if (value != sInGame)
			{
	            if (value)
	            {
	                UserManager.StartTimer();
	            }
	            else
	            {
	                // User played some games, so save his last played datetime
	                UserManager.StopTimer();
	                UserManager.CurrentUser.LastPlayedUtc = DateTime.UtcNow;
	            }
	        }
			
			if (value)
			{
				UserManager.RestartTimer();
				ParentalGate.IsLocked = true;
			}
			
			sInGame = value;

			// FingerPrint follows the in-game flag whenever it exists in the scene.
			if(FingerPrint.INSTANCE != null){
				FingerPrint.INSTANCE.enabled = sInGame;
			}
		}
	}
	public static IGame CurrentGame { get { return sCurrentGame; } set { sCurrentGame = value; } }
	public static bool SPaused{ get{ return Paused; } }
	
	/// <summary>
	/// Reads the stored instance directly, so unlike INSTANCE it never searches the scene.
	/// </summary>
	public static bool Loaded { get{ return Singleton<App>.instance != null; } }
	#endregion Properties
	#region Monobehavior Methods 

	void OnEnable(){
		// Every log message, not only errors, is routed to HandleLog while App is enabled.
		Application.RegisterLogCallback(HandleLog);
	}
	void OnDisable(){
		Application.RegisterLogCallback(null);
	}
	
	/// <summary>
	/// Only errors and exceptions are queued, but the queued errors are saved on every message,
	/// including plain logs.
	/// </summary>
	void HandleLog(string logString, string stackTrace, LogType type){
		Error err = new Error(logString, stackTrace);
		DataManager.CreateDirectory(APP_DIRECTORY_PATH);
		
		if(type == LogType.Error || type == LogType.Exception)
		{
			StatsManager.AddErrorToSend(err);
		}
		
		StatsManager.SaveErrorsToSend();
	}
	
	protected override void Awake() {
		SetInstance(this);
		
		// Preferences must be loaded before its INSTANCE is read on the next lines.
		Config.Load();
		Preferences.Load();
		GeneralGUI.ExtraVisible = Preferences.INSTANCE.showExtraBtn;
		GUIManager.Init();
		SceneManager.Init();
		
		TO.DO++;
		
		Language.ChangeLanguage("cs-CZ");
		LanguageManager.SetDontDestroyOnLoad();
		
		Clock.Start();
	}
	
	private void Start(){
		Economy.Init();
		
		// Keeps the screen awake while running; OnApplicationPause hands this back to the system
		// setting and Resume sets it again.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	private void Update(){
        // GetKey is true on every frame the key is held, so GoToPrevScene is called once per such
        // frame.
        if (Input.GetKey(KeyCode.Escape) && SceneManager.ThePlayScene != null)
		{
			SceneManager.ThePlayScene.GoToPrevScene();
		}
		Clock.Update();
	}
	
	/// <summary>
	/// Repeated calls do nothing while already paused; a timeScale of 0 freezes scaled time,
	/// including the AudioManager countdown.
	/// </summary>
	public static void Pause(){
		if(!SPaused){
			Paused = true;
			Time.timeScale = 0.0f;
			
			PersistentSingleton<AudioManager>.INSTANCE.Pause();
			
			TO.DO++;
		}
	}
	
	/// <summary>
	/// pPauseStatus is true when the app goes to the background and false when it returns.
	/// </summary>
	private void OnApplicationPause(bool pPauseStatus) {
		if(pPauseStatus){
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			
			// User played some games, so save his last played datetime
            UserManager.CurrentUser.LastPlayedUtc = DateTime.UtcNow;
			UserManager.StopTimer();
            UserManager.SaveUsers();
            
            StatsManager.SaveToSend();
		}else{
            // User reopens the app
            UserManager.StartTimer();
		}
	}
	
	/// <summary>
	/// Acts only when paused, restoring sleep prevention, time scale and audio in the reverse order
	/// of Pause.
	/// </summary>
	public static void Resume(){
		if(SPaused){
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Paused = false;
			Time.timeScale = 1.0f;
			PersistentSingleton<AudioManager>.INSTANCE.Resume();
            try
            {
                TO.DO++;
            }
            catch (NullReferenceException)
            { }
		}
	}
	
	/// <summary>
	/// With fading, the Fader is switched to its end-of-scene mode, fades to black and then calls
	/// LoadScene(). When no Fader exists, the target is only stored and nothing loads.
	/// </summary>
	public static void LoadScene(string pSceneName, bool pFade = true)
	{
		PersistentSingleton<App>.INSTANCE.mSceneToLoad = pSceneName;
		// The Fader reads this flag in its Awake, so it also decides whether the next scene fades
		// in.
		Fader.sShouldFade = pFade;
		if(pFade){
			// Spustit fadeout
			if (PersistentSingleton<Fader>.INSTANCE != null)
			{
				PersistentSingleton<Fader>.INSTANCE.mIsStartOfScene = false;
				PersistentSingleton<Fader>.INSTANCE.enabled = true;
			}
		}else{
			// Nespoustet fadeout
			LoadScene();
		}
	}

	public static void LoadScene(){
		// "quit" is a reserved target that exits the app instead of loading a level.
		if(PersistentSingleton<App>.INSTANCE.mSceneToLoad == "quit"){
			Quit();
			return;
		}
		
		// OnLoadScene may rewrite mSceneToLoad, so it must run before LastScene is updated and the
		// level is loaded.
		OnLoadScene();
		
		// A scene loaded from a paused state starts with time running and audio resumed.
		Resume();
		
		// Reloading the same scene leaves LastScene pointing at the scene before it.
		if (Application.loadedLevelName != PersistentSingleton<App>.INSTANCE.mSceneToLoad) {
			LastScene = Application.loadedLevelName;
		}
		
		Application.LoadLevel(PersistentSingleton<App>.INSTANCE.mSceneToLoad);
	}
	
	private static void OnLoadScene()
	{
		StatsManager.SaveToSend();
		
        UserManager.RestartTimer();
        UserManager.CurrentUser.SaveUser();
        
        // Check if user is able to continue playing in app
        if ( App.DAY_PLAY_LIMIT_ON &&                                                      // If timer is turned on
             Application.loadedLevelName != "main" &&                          // If we are in a game
             UserManager.CurrentUser.IsOverTimeLimit() &&                      // And user is over day time limit
             !SceneManager.IsMenuScene(PersistentSingleton<App>.INSTANCE.mSceneToLoad) ) // And we are not going to menu
        {
            Console.Log("Day limit is over");
            PersistentSingleton<App>.INSTANCE.mSceneToLoad = "switchUser"; // Lock the app and switch to main menu (by removing current user)
        }
        
		SceneManager.OnLoadScene(PersistentSingleton<App>.INSTANCE.mSceneToLoad);
        // Restores the main and background volumes lowered by the fade and clears all queued
        // audio.
        PersistentSingleton<AudioManager>.INSTANCE.OnLoadScene();
        PersistentSingleton<TouchManager>.INSTANCE.OnLoadScene();
		
		if(GeneralGUI.SMenuBtnPressed){
			GeneralGUI.SMenuBtnPressed = false;
		}
        // Cleared so IsSomeTaskOn returns false until the new scene sets a game.
        CurrentGame = null;
	}
	
	/// <summary>
	/// "start" and "gate" are never reloaded; other scenes reload without a fade.
	/// </summary>
	public static void ReloadScene()
	{
		if (Application.loadedLevelName != "start" &&
		    Application.loadedLevelName != "gate")
		{
			LoadScene(Application.loadedLevelName, false);
		}
	}
	
	public static void Quit()
	{
        Console.Log("QuitCalled");
		
		// User played some games, so save his last played datetime
		UserManager.CurrentUser.LastPlayedUtc = DateTime.UtcNow;
		UserManager.StopTimer();
        UserManager.SaveUsers();
        
        StatsManager.SaveToSend();
		
		Config.Save();
		Preferences.Save();
        Application.Quit();
	}
	
	/// <summary>
	/// True only when a game, its task and its current subtask are all set.
	/// </summary>
	public static bool IsSomeTaskOn(){
		if(CurrentGame != null && CurrentGame.Task != null && CurrentGame.Task.CurrentSubtask != null){
			return true;
		}
		return false;
	}
	
	#endregion Monobehavior Methods 
}
