using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static tables describe the scene flow; the instance property only lazily creates an object and
/// holds no scene state.
/// </summary>
public class SceneManager 
{
    private static SceneManager instance;
    public static SceneManager INSTANCE
    {
        get
        {
            if (instance == null)
            {
                instance = new SceneManager();
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public static IPlayScene ThePlayScene;
    public static PlaySceneType RequestedScene;
    public static PlaySceneType LastPlayScene = PlaySceneType.Main;

    public const string MAIN = "main";
    public const string MENU_SWITCH_USER = "switchUser";
    public const string MENU_CREATE_USER = "createUser";
    public const string MENU_EDIT_USER = "editUser";
    public const string MENU_OPTIONS = "options";
    public const string MENU_STORE = "store";
    public const string MENU_ABOUT_APP = "aboutApp";

    public const string GAME_HOOVER = "hoover";
    public const string GAME_NAVIGATION_VOICE = "navigation_voice";
    public const string GAME_NAVIGATION_VOICE_2 = "navigation_voice_2";
    public const string GAME_NAVIGATION_MAZE = "navigation_maze";
    public const string GAME_NAVIGATION_MAZE_2 = "navigation_maze_2";
    public const string GAME_ROW_SELECT = "row_select";
    public const string GAME_ROW_ROTATE = "row_rotate";
    public const string GAME_ROW_CONSTRUCT = "row_construct";
    public const string GAME_ROW_MISTAKE = "row_mistake";
    public const string GAME_PANORAMA_MISSING_TOPS = "panorama_missingTops";
    public const string GAME_PANORAMA_SHADOW = "panorama_shadow";
    public const string GAME_PANORAMA_MEMORY = "panorama_memory";

    public const string INTERLUDE_PAINTING = "painting";
    public const string INTERLUDE_PARADE = "parade";
    public const string INTERLUDE_FETCH = "fetch";

    public const string STORY_RESTLESS_PUPPIES = "restlessPuppies";
    public const string STORY_JOURNEY_THERE = "journeyThere";
    public const string STORY_NEED_TO_RETURN = "needToReturn";
    public const string STORY_JOURNEY_BACK = "journeyBack";
    public const string STORY_BACK_FOR_SNACK = "backForSnack";
    public const string STORY_JOURNEY_THERE_AGAIN = "journeyThereAgain";
    public const string STORY_OUTSIDE_ATELIER = "outsideAtelier";
    public const string STORY_FIREWORK = "firework";
    public const string STORY_LIGHT_TURNED_ON = "lightTurnedOn";
    public const string STORY_HOW_TO_NAVIGATION = "howToNavigate";
    public const string NIVA_CALL = "nivaCall";

    public const string ORG_QUIT = "quit";
    public const string ORG_START = "start";

    /// <summary>
    /// True while the player moves along the story order, false once they jump to a scene away from
    /// the current one; set in OnLoadScene.
    /// </summary>
    public static bool IsStorylineRun = true;

    public static string FirstStoryScene
    {
        // Needs Init to have run and SceneOrder to be non-empty; otherwise this throws.
        get { return SceneLoadName[SceneOrder[0]];  }
    }
        
    public static Dictionary<PlaySceneType, string> SceneLoadName;
    public static List<PlaySceneType> SceneOrder;

	/// <summary>
	/// Must run before any other static member is used, because both tables stay null until then.
	/// Calling it again rebuilds them from scratch.
	/// </summary>
	public static void Init()
    {
        if (Economy.IsTrialVersion)
        {
            InitTrialContent();
        }
        else
        {
            InitWholeContent();
        }
    }

    /// <summary>
    /// The trial flow returns to MainTrial after every scene. Because SceneOrder.IndexOf finds only
    /// the first MainTrial, the next scene from MainTrial is always OutsideAtelier.
    /// </summary>
    private static void InitTrialContent()
	{
		Console.Log("InitTrialContent", true);
		SceneLoadName = new Dictionary<PlaySceneType, string>(); 

		SceneOrder = new List<PlaySceneType>();

		/*
		SceneOrder - is an ordered list of all scenes which are playable in the application.
					It doesn't require the order of jdu_do_skoly, it may be arbitrary
		SceneLoadName - is a mapping of a "playable scene type" to a scene launcher. Many scenes may share one scene launcher, but each scene `
					must be present as a key
		
		    - TRICKY BITS AHEAD!!!
	     	Splitting scene flow and navigation   
		
		    - To construct a flow of the jdu_do_skoly it is only relevant to instruct the SceneManager, which scene is the next one. By this way the, next scene
		      is always selected, regardless of is previous scene has been played.
		
		    - But the navigation of the application (users) shouldn't be as linear as the one of scene flow. The user may also request use scenes freely.
		
		    - Thanks to the current navigation way (menu -> main -> next scene) the correct ordering of "launching elements" in jdu_do_skoly is not mandatory. What must be guaranteed
		      that the flow is somehow passes trough the main menu, because once the user ends his play, he is sent there to continue navigation in the "story tree"
	    */

        // -------------------------------------------------
        AddNextPlayScene(PlaySceneType.JourneyThereTrial, STORY_JOURNEY_THERE_AGAIN);

        AddNextPlayScene(PlaySceneType.OutsideAtelier, STORY_OUTSIDE_ATELIER);
        // Only the first registration of a type sets its load name. The later MainTrial entries
        // still extend SceneOrder but keep the "main" launcher.
        AddNextPlayScene(PlaySceneType.MainTrial);

        AddNextPlayScene(PlaySceneType.PanoramaShadow, GAME_PANORAMA_SHADOW);
        AddNextPlayScene(PlaySceneType.MainTrial);

        AddNextPlayScene(PlaySceneType.NavigationMaze, GAME_NAVIGATION_MAZE);
        AddNextPlayScene(PlaySceneType.MainTrial);

        AddNextPlayScene(PlaySceneType.RowConstruct, GAME_ROW_CONSTRUCT);
        AddNextPlayScene(PlaySceneType.MainTrial);

        AddNextPlayScene(PlaySceneType.Parade, INTERLUDE_PARADE);
        AddNextPlayScene(PlaySceneType.MainTrial);

        // -------------------------------------------------        
    }

    private static void InitWholeContent()
    {
		Console.Log("InitWholeContent", true);
		SceneLoadName = new Dictionary<PlaySceneType, string>(); 

		SceneOrder = new List<PlaySceneType>();

        /*
        SceneOrder - is an ordered list of all scenes which are playable in the application.
                    It doesn't require the order of jdu_do_skoly, it may be arbitrary
        SceneLoadName - is a mapping of a "playable scene type" to a scene launcher. Many scenes may share one scene launcher, but each scene `
                    must be present as a key
        
                - TRICKY BITS AHEAD!!!
                 Splitting scene flow and navigation   
        
                - To construct a flow of the jdu_do_skoly it is only relevant to instruct the SceneManager, which scene is the next one. By this way the, next scene
                  is always selected, regardless of is previous scene has been played.
        
                - But the navigation of the application (users) shouldn't be as linear as the one of scene flow. The user may also request use scenes freely.
        
                - Thanks to the current navigation way (menu -> main -> next scene) the correct ordering of "launching elements" in jdu_do_skoly is not mandatory. What must be guaranteed
                  that the flow is somehow passes trough the main menu, because once the user ends his play, he is sent there to continue navigation in the "story tree"
        */
            
        // Intro
        AddNextPlayScene(PlaySceneType.RestlessPuppies, STORY_RESTLESS_PUPPIES);
        AddNextPlayScene(PlaySceneType.JourneyThere, STORY_JOURNEY_THERE);
        AddNextPlayScene(PlaySceneType.NeedToReturn, STORY_NEED_TO_RETURN);
        AddNextPlayScene(PlaySceneType.JourneyBack, STORY_JOURNEY_BACK);
        AddNextPlayScene(PlaySceneType.BackForSnack, STORY_BACK_FOR_SNACK);
        AddNextPlayScene(PlaySceneType.JourneyThereAgain, STORY_JOURNEY_THERE_AGAIN);
        AddNextPlayScene(PlaySceneType.OutsideAtelier, STORY_OUTSIDE_ATELIER);
        AddNextPlayScene(PlaySceneType.Firework, STORY_FIREWORK);
        AddNextPlayScene(PlaySceneType.LightTurnedOn, STORY_LIGHT_TURNED_ON);
        AddNextPlayScene(PlaySceneType.HowToNavigate, STORY_HOW_TO_NAVIGATION);
        
        AddNextPlayScene(PlaySceneType.FreedHelen, MAIN);

        // ------- freed helen -------
        AddNextPlayScene(PlaySceneType.NavigationVoice, GAME_NAVIGATION_VOICE);

        AddNextPlayScene(PlaySceneType.PreRowSelect, MAIN);
        AddNextPlayScene(PlaySceneType.RowSelect, GAME_ROW_SELECT);

        AddNextPlayScene(PlaySceneType.PrePanoramaMissingTops, MAIN);
        AddNextPlayScene(PlaySceneType.PanoramaMissingTops, GAME_PANORAMA_MISSING_TOPS);

        AddNextPlayScene(PlaySceneType.PrePainting, MAIN);
        AddNextPlayScene(PlaySceneType.Painting, INTERLUDE_PAINTING);

        AddNextPlayScene(PlaySceneType.MainPreNavigationVoice_2, MAIN);
        AddNextPlayScene(PlaySceneType.NavigationVoice_2, GAME_NAVIGATION_VOICE_2);

        AddNextPlayScene(PlaySceneType.MainPreRowRotate, MAIN);
        AddNextPlayScene(PlaySceneType.RowRotate, GAME_ROW_ROTATE);

        AddNextPlayScene(PlaySceneType.AllFoundCelebration, MAIN);
        AddNextPlayScene(PlaySceneType.Parade, INTERLUDE_PARADE);

        AddNextPlayScene(PlaySceneType.MainPrePanoramaShadow, MAIN);
        AddNextPlayScene(PlaySceneType.PanoramaShadow, GAME_PANORAMA_SHADOW);

        AddNextPlayScene(PlaySceneType.MainPreNavigationMaze, MAIN);
        AddNextPlayScene(PlaySceneType.NavigationMaze, GAME_NAVIGATION_MAZE);

        AddNextPlayScene(PlaySceneType.MainPrePanoramaMemory, MAIN);
        AddNextPlayScene(PlaySceneType.PanoramaMemory, GAME_PANORAMA_MEMORY);

        AddNextPlayScene(PlaySceneType.PreFetch, MAIN);
        AddNextPlayScene(PlaySceneType.Fetch, INTERLUDE_FETCH);

        
        AddNextPlayScene(PlaySceneType.MainPreRowConstruct, MAIN);
        AddNextPlayScene(PlaySceneType.RowConstruct, GAME_ROW_CONSTRUCT);

        AddNextPlayScene(PlaySceneType.MainPreNavigationMaze_2, MAIN);
        AddNextPlayScene(PlaySceneType.NavigationMaze_2, GAME_NAVIGATION_MAZE_2);

        AddNextPlayScene(PlaySceneType.MainPreRowMistake, MAIN);
        AddNextPlayScene(PlaySceneType.RowMistake, GAME_ROW_MISTAKE);

        AddNextPlayScene(PlaySceneType.MainPreHoover, MAIN);
        AddNextPlayScene(PlaySceneType.Hoover, GAME_HOOVER);

        // NivaCall has its own launcher, so Hoover goes straight to it without passing through
        // main.
        AddNextPlayScene(PlaySceneType.NivaCall, NIVA_CALL);

        AddNextPlayScene(PlaySceneType.Farewell, MAIN);
        // Main is the last entry, so RequestToLoad falls back to it for any unregistered type.
        AddNextPlayScene(PlaySceneType.Main, MAIN);
    }
    /// <summary>
    /// A type may appear many times in SceneOrder but only once in SceneLoadName, and the first
    /// load name wins. Lookups by IndexOf therefore always resolve to the first occurrence.
    /// </summary>
    private static void AddNextPlayScene(PlaySceneType pSceneType, string pSceneNameForLoad = MAIN)
    {

        if (!SceneLoadName.ContainsKey(pSceneType))
        {
            SceneLoadName.Add(pSceneType, pSceneNameForLoad);
        }

        SceneOrder.Add(pSceneType);
    }

    public static void RequestToLoad(PlaySceneType pSceneToLoad)
    {
        Console.Log("SceneManager: Requesting scene " + pSceneToLoad.ToString(), true);

        // An unregistered type does not throw. It is redirected to the last scene in the order,
        // which is Main in the full version and MainTrial in the trial version.
        if (SceneLoadName.ContainsKey(pSceneToLoad))
        {
            RequestedScene = pSceneToLoad;
        }
        else
        {
            //just get to the end of story-list
            RequestedScene = SceneOrder[SceneOrder.Count - 1];
            Console.Warning("SceneManager: Requesting non-registered play scene " + pSceneToLoad.ToString() + " loading (default) " + RequestedScene.ToString());
        }

        // The requested type is stored before loading, so the loaded scene can read which entry it
        // was started for.
        App.LoadScene(SceneLoadName[RequestedScene], true);
    }

    /// <summary>
    /// Use this method for logging mainly.
    /// </summary>
    /// <param name="pSceneToLoad"></param>
    public static void OnLoadScene(string pSceneToLoad)
    {
        // Only a departure from the main scene to some other scene can change IsStorylineRun. Menu
        // and game-to-game loads leave it as it is.
        if (Application.loadedLevelName != pSceneToLoad && Application.loadedLevelName == SceneManager.MAIN)
        {
            PlaySceneType reachedScene = UserManager.CurrentUser.ReachedPlayScene;
            if (ThePlayScene != null)
            {
                // A play scene that is still active takes precedence over the user's saved
                // progress.
                reachedScene = ThePlayScene.GetType();
            }

            if (reachedScene != PlaySceneType.None)
            {
                // Loading either neighbour's launcher counts as staying on the storyline. Because
                // many types share "main", a neighbour that is a checkpoint matches any load of
                // main.
                IsStorylineRun = (NextSceneName(reachedScene) == pSceneToLoad) || (PrevSceneName(reachedScene) == pSceneToLoad);
            }
            else
            {
                // With no progress yet, any first load counts as part of the story.
                IsStorylineRun = true;
            }
        }

        if (ThePlayScene != null)
        {
            // The check only avoids a redundant write; the result is the same as an unconditional
            // assignment.
            if (LastPlayScene != ThePlayScene.GetType())
            {
                LastPlayScene = ThePlayScene.GetType();
            }
        }
        else
        {
            LastPlayScene = PlaySceneType.None;
        }

        // Cleared on every load, so the next scene must register itself again for this to be
        // non-null.
        ThePlayScene = null;
    }

    public static PlaySceneType NextSceneType(PlaySceneType pFromSceneType)
    {
        if (SceneOrder.Contains(pFromSceneType))
        {
            // IndexOf uses the first occurrence, so for a repeated type such as MainTrial this
            // always steps from its first position.
            int nextIndex = SceneOrder.IndexOf(pFromSceneType) + 1;
            if (nextIndex < SceneOrder.Count)
            {
                return SceneOrder[nextIndex];
            }
        }

        Console.Warning("SceneManager: No next scene exists from " + pFromSceneType.ToString());

        // Main is returned both when there is no next scene and when the type is unknown; the
        // warning is the only way to tell these apart.
        return PlaySceneType.Main;
    }

    public static string NextSceneName(PlaySceneType pFromSceneType)
    {
        if (SceneOrder.Contains(pFromSceneType))
        {
            int nextIndex = SceneOrder.IndexOf(pFromSceneType) + 1;
            if (( nextIndex < SceneOrder.Count) && (SceneLoadName.ContainsKey(SceneOrder[nextIndex])))
            {
                return SceneLoadName[SceneOrder[nextIndex]];
            }
        }

        Console.Warning("SceneManager: No next scene exists from " + pFromSceneType.ToString());

        // An empty string means no next scene. It never equals a real scene name, so the storyline
        // comparison in OnLoadScene fails.
        return string.Empty;
    }

    public static PlaySceneType PrevSceneType(PlaySceneType pFromSceneType)
    {
        if (SceneOrder.Contains(pFromSceneType))
        {
            int prevIndex = SceneOrder.IndexOf(pFromSceneType) - 1;
            if (prevIndex >= 0)
            {
                return SceneOrder[prevIndex];
            }
        }

        Console.Warning("SceneManager: No previous scene exists from " + pFromSceneType.ToString());

        // Like NextSceneType, both the first entry and an unknown type yield Main.
        return PlaySceneType.Main;
    }

    public static string PrevSceneName(PlaySceneType pFromSceneType)
    {
        if (SceneOrder.Contains(pFromSceneType))
        {
            int prevIndex = SceneOrder.IndexOf(pFromSceneType) - 1;
            if ((prevIndex >= 0) && (SceneLoadName.ContainsKey(SceneOrder[prevIndex])))
            {
                return SceneLoadName[SceneOrder[prevIndex]];
            }
        }

        Console.Warning("SceneManager: No previous scene exists from " + pFromSceneType.ToString());

        return string.Empty;
    }

    public static bool IsSceneFurtherInTheStory(PlaySceneType pFirst, PlaySceneType pPotentialFurther)
    {
        if (SceneOrder.Contains(pPotentialFurther))
        {
            if (SceneOrder.Contains(pFirst))
            {
                return SceneOrder.IndexOf(pPotentialFurther) > SceneOrder.IndexOf(pFirst);
            }

            // A scene that is in the order is treated as further than one that is not, e.g. any
            // registered scene compared with None.
            return true;
        }

        // An unregistered candidate is never further, even when pFirst is unregistered too.
        return false;
    }

    /// <summary>
    /// Only the menu screens count here. MAIN and the game or story scenes return false.
    /// </summary>
    public static bool IsMenuScene(string pSceneName)
    {
        switch (pSceneName)
        {
            case MENU_CREATE_USER:
            case MENU_EDIT_USER:
            case MENU_OPTIONS:
            case MENU_SWITCH_USER:
            case MENU_STORE:
            case MENU_ABOUT_APP:
                return true;
            default:
                return false;
        }
    }
}
