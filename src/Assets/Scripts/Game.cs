/*
 * Runs the game's top-level state machine as a Unity component. Awake registers the singleton, a
 * scene-loaded handler and the first lighting scene. Start then runs a coroutine, spread over
 * several frames, that loads storage, the road pools and game logic before entering the main menu.
 * changeState first closes the GUI and cameras of the state being left, then starts a coroutine
 * for the state being entered. Those coroutines swap cameras, swap additively loaded lighting
 * scenes through changeLights, and rebuild the world when the road theme or game mode has changed.
 * The component also applies in-app purchase results to user data and shuts other managers down on
 * quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

public class Game : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the static helpers read the state through it.
	/// </summary>
	public	static	Game	Instance = null;
	/// <summary>
	/// Becomes true once Awake has run; changeGameState checks it before using Instance.
	/// </summary>
	private	static	bool	wasInited = false;
	/// <summary>
	/// Gates Log; while false, nothing is written.
	/// </summary>
	private	bool			debugMode = false;

    public  Camera      menuCamera;
    public  Camera      gamblingCamera;
    public  Transform[] menuWorlds;

    [HideInInspector]
    public  static bool debugEasterMode = false;
    // ui audio
    private AudioSource menuMusic;

    public  const float eMenuCamOffsetX = 400;

    public enum eMenuWorld
    {
        MainMenu = 0,
    }
	
    /// <summary>
    /// Stays Invalid until _onStart finishes; isIngame and isMenuState compare against it.
    /// </summary>
    private	eGameState		actState	=		eGameState.Invalid;
	/// <summary>
	/// Written when leaving Ingame and reset to Invalid when the scene with build index
	/// GameScenes.Game loads.
	/// </summary>
	private static eGameState   nextGMState     = eGameState.Invalid;

    //###########################################################
    // creation
    //###########################################################
    private void Log(string msg)
	{
		if(debugMode)
		{
			Debug.Log("GAME - " + msg);
		}
	}

	void Awake()
	{
		Instance = this;
		wasInited = true;

        // Keeps the player updating while the app is in the background.
        Application.runInBackground = true;

        // This subscription stays in place until remSceneHandler removes it.
        SceneManager.sceneLoaded += onSceneLoaded;

        Game.Instance.gameObject.AddComponent<FPSCounter>();

        // A previous preset of -1 matches no unload case, so only the preset for the user's
        // current road theme is loaded additively.
        StartCoroutine(changeLights(-1, getLightPreset(User.Instance.getRoadTheme())));

        Log("awaken");
	}
	
	void Start()
	{
		Log("start");

		StartCoroutine(_onStart());
	}

	/// <summary>
	/// Storage is awakened first, then the road pool, then the road object pool for the user's
	/// theme, then Gamelogic.init, and only after those the music, camera, battery mode and
	/// fade-out run, with a frame between each step.
	/// </summary>
	private IEnumerator _onStart()
	{
        Storage.Instance.Awaken();

        yield return null;

        RoadGenerator.Instance.uploadPool();

        yield return null;

        RoadGenerator.Instance.uploadRoadObjectPool(User.Instance.getRoadTheme());

        yield return null;

        Gamelogic.Instance.init();

        yield return null;

        playMenuMusic();      
        Gamelogic.Instance.setActGameCamera(User.Instance.getRoadTheme());

        Util.setBatterySaveMode(User.Instance.BatterySaveMode);

        yield return null;

        GUI2D.Instance.FadeOut(0.75f);

        yield return null;

        // actState is set before the menu GUI opens, so isMenuState already reports true while it
        // shows.
        actState = eGameState.MainMenu;
        initMainMenu();
	}

	public void	initMainMenu(bool needToPlayMusic = true)
	{
		GUI2D.Instance.ShowMainMenuGUI();
	}
    
    private static void changeToMainMenu()
    {
    }

    /// <summary>
    /// Both checks return false before Awake has set Instance.
    /// </summary>
    public static bool	isIngame()
	{
		return ( Instance != null ) ? ( Instance.actState == eGameState.Ingame ) : false;
	}
	
	public static bool	isMenuState()
	{
		return ( Instance != null ) ? ( Instance.actState == eGameState.MainMenu ) : false;
	}

	/// <summary>
	/// Static entry point; before Awake has run it calls changeToMainMenu instead of touching
	/// Instance.
	/// </summary>
	static	public	void	changeGameState(eGameState prevState, eGameState state)
	{
		if(wasInited)
		{
			Instance.changeState(prevState, state);
		}
		else
		{
			changeToMainMenu();
		}
	}
	
	/// <summary>
	/// actState is updated first, then the first switch closes what the previous state opened and
	/// the second starts the work for the new state. Because that work runs in coroutines, callers
	/// see the new actState at once while the transition continues over later frames. A param of 10
	/// is passed to checkGameModeChanged as wasNewSnake; the default -1 passes false.
	/// </summary>
	public	void	changeState(eGameState prevState, eGameState state, int param = -1)
	{
		Log("changeState: " + prevState.ToString() + "->" + state.ToString());
		actState	= state;
			
		switch(prevState)
		{
		case eGameState.MainMenu:
			{
                GUI2D.Instance.CloseMainMenuGUI();
			}
			break;
			
		case eGameState.SnakeSelection:
			{
                leaveSnakeSelectionGUI();
                GUI2D.Instance.CloseSnakeSelectionGUI();
			}
			break;

        case eGameState.SnakeGambling:
            {
                leaveSnakeGambling();
                GUI2D.Instance.CloseSnakeGamblingGUI();
            }
            break;

        case eGameState.Settings:
            {
                GUI2D.Instance.CloseSettingsGUI();
            }
            break;

		case eGameState.Ingame:
			{
				nextGMState = state;
                playMenuMusic();
			}
			break;

		}

		switch(state)
		{
		case eGameState.MainMenu:
			{
                // Snake selection switches the lighting to preset 0, so coming back from it runs
                // phase 1, which restores the theme's lighting and rebuilds the world if the theme
                // changed. Other previous states go straight to phase 2.
                if( prevState == eGameState.SnakeSelection )
                {
                    StartCoroutine(_changeToMainMenuPhase1());
                }
                else
                {
                    StartCoroutine(_changeToMainMenuPhase2());
                }
			}
			break;

		case eGameState.Ingame:
			{
                stopMenuMusic();

				// checkGameModeChanged is evaluated first, so it can change the user's game mode
				// or last snake even when the previous state alone would pick phase 1.
				if(checkGameModeChanged(param == 10) || prevState == eGameState.SnakeSelection || prevState == eGameState.SnakeGambling)
				{
					StartCoroutine(_changeToIngamePhase1());
				}
				else
				{
					StartCoroutine(_changeToIngamePhase2());
				}
			}
			break;

		case eGameState.SnakeSelection:
			{
                StartCoroutine(enterSnakeSelection(prevState));
			}
			break;

        case eGameState.SnakeGambling:
            {
                StartCoroutine(changeToSnakeGambling(prevState));
            }
            break;

        case eGameState.Settings:
            {
                GUI2D.Instance.ShowSettingsGUI();
            }
            break;
        }
	}

	/// <summary>
	/// Trace: in GladiatorArena with wasNewSnake true, the mode is reset to Normal; with false, the
	/// last selected snake becomes Soccer_Team. Both return true. In any other mode, the result is
	/// true only when the stored mode differs from the ID of the running game mode.
	/// </summary>
	bool checkGameModeChanged(bool wasNewSnake = false)
	{
        if (User.Instance.getGameMode() == (int)eGameModes.GladiatorArena)
        {
            if (wasNewSnake)
            {
                User.Instance.setGameMode(eGameModes.Normal);
                return true;
            }
            else
            {
                User.Instance.LastSelectedSnake = (int)eSnakeType.Soccer_Team;
                return true;
            }
        }
        else if ( User.Instance.getGameMode() != (int)Gamelogic.GM().ID )
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Maps a road theme to a lighting preset. The five listed themes give 1 and FRONTIER gives 2;
    /// any other value, including the default -1, gives 0. For example, DESERT gives 1.
    /// </summary>
    private int getLightPreset(int theme = -1)
    {
        switch(theme)
        {
            case (int)TILE_THEME.FOREST:
            case (int)TILE_THEME.DESERT:            
            case (int)TILE_THEME.SWIMMING_POOL:
            case (int)TILE_THEME.YELLOW_LINE:
            case (int)TILE_THEME.RUBBER:
                return 1;

            case (int)TILE_THEME.FRONTIER:
                return 2;
        }
        return 0;
    }

	/// -1: unset, 0: def, 1: eco(desert), 2: eco(forest)
	private IEnumerator changeLights(int prevLights, int nextLightPreset)
	{
        // When both presets are equal nothing happens, so the loaded lighting scene stays.
        if (prevLights == nextLightPreset)
        {
            yield break;
        }

        switch (prevLights)
        {
            case 0:
                // Preset 0 is unloaded only if its scene is loaded; presets 1 and 2 are unloaded
                // without that check.
                if( SceneManager.GetSceneByBuildIndex((int)GameScenes.Default).isLoaded )
                {
                    yield return SceneManager.UnloadSceneAsync((int)GameScenes.Default);
                }                
                break;
            case 1:
                yield return SceneManager.UnloadSceneAsync((int)GameScenes.Desert);
                break;
            case 2:
                yield return SceneManager.UnloadSceneAsync((int)GameScenes.Forest);
                break;
        }

        // One frame passes after the unload before the next lighting scene is loaded.
        yield return null;

        switch (nextLightPreset)
        {
            case 0:
                // Lighting scenes are added beside the open scenes rather than replacing them;
                // presets 1 and 2 skip the load if their scene is already loaded.
                SceneManager.LoadScene((int)GameScenes.Default, LoadSceneMode.Additive);
                break;

            case 1:
                if (!SceneManager.GetSceneByBuildIndex((int)GameScenes.Desert).isLoaded)
                {
                    SceneManager.LoadScene((int)GameScenes.Desert, LoadSceneMode.Additive);
                }
                break;

            case 2:
                if (!SceneManager.GetSceneByBuildIndex((int)GameScenes.Forest).isLoaded)
                {
                    SceneManager.LoadScene((int)GameScenes.Forest, LoadSceneMode.Additive);
                }
                break;
        }
	}

	public void remSceneHandler()
	{
		SceneManager.sceneLoaded -= onSceneLoaded;
	}

	/// <summary>
	/// Only the GameScenes.Game build index is acted on; every other scene, including the lighting
	/// scenes, falls to default.
	/// </summary>
	private void onSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
	{
		switch(scene.buildIndex)
		{
		case (int)GameScenes.Game:
			{
				nextGMState = eGameState.Invalid;
			}
			break;

		default:
			break;
		}
	}

	public void stopMenuMusic()
	{ 
		if (menuMusic != null)
		{
			menuMusic.Stop();
		}
	}
    
	/// <summary>
	/// The returned source is kept so stopMenuMusic can stop it; each call replaces the stored
	/// reference.
	/// </summary>
	public void playMenuMusic()
	{
        menuMusic = SoundManager.Instance.PlayMenuMusic(SoundManager.eSoundClip2D.fx_Music_1);
    }

    /// <summary>
    /// getLightPreset() without a theme returns 0, which matches the preset enterSnakeSelection
    /// loaded. When the user's theme differs from the road generator's level theme, the camera,
    /// lighting, road object pool, stored road objects, game mode and world are rebuilt in that
    /// order.
    /// </summary>
    private IEnumerator _changeToMainMenuPhase1()
    {
        int newTheme = User.Instance.getRoadTheme();
        if( newTheme != RoadGenerator.Instance.levelTheme)
        {
            Gamelogic.Instance.setActGameCamera(newTheme);
            yield return StartCoroutine(changeLights(getLightPreset(), getLightPreset(newTheme)));
            RoadGenerator.Instance.uploadRoadObjectPool(newTheme);
            Storage.Instance.loadRoadObjects(newTheme);
            Gamelogic.Instance.initGameMode();
            Gamelogic.GM().reCreateWorld();
            yield return null;
        }
        else
        {
            yield return StartCoroutine(changeLights(getLightPreset(), getLightPreset(newTheme)));
        }
        // Phase 2 is started, not awaited, so this coroutine ends right away.
        StartCoroutine(_changeToMainMenuPhase2());
    }

	private IEnumerator _changeToMainMenuPhase2()
	{
		yield return null;

        initMainMenu(false);
 
		yield return null;

        // Turns back on the game camera that was disabled when snake selection opened.
        Gamelogic.Instance.actGameCamera.gameObject.SetActive(true);

        GUI2D.Instance.FadeOut(0.75f);
        yield return new WaitForSeconds(0.75f);
        yield return null;		
	}

	/// <summary>
	/// Runs the same rebuild as main menu phase 1, but a game mode change also triggers it. A fade
	/// GUI is created first if none exists, so the rebuild happens behind it.
	/// </summary>
	private IEnumerator _changeToIngamePhase1()
	{
        int newTheme = User.Instance.getRoadTheme();
        if( newTheme != RoadGenerator.Instance.levelTheme || User.Instance.getGameMode() != (int)Gamelogic.GM().ID)
        {
            if( GUI2D.Instance.fadeGUI == null )
            {
                GUI2D.Instance.CreateFadeGUI(true, 0.1f);
            }

            Gamelogic.Instance.setActGameCamera(newTheme);
            yield return StartCoroutine(changeLights(getLightPreset(), getLightPreset(newTheme)));
            RoadGenerator.Instance.uploadRoadObjectPool(newTheme);
            Storage.Instance.loadRoadObjects(newTheme);
            Gamelogic.Instance.initGameMode();
            Gamelogic.GM().reCreateWorld();
            yield return null;
        }
        else
        {
            if (GUI2D.Instance.fadeGUI == null)
            {
                GUI2D.Instance.CreateFadeGUI(true, 0.1f);
            }
            yield return StartCoroutine(changeLights(getLightPreset(), getLightPreset(newTheme)));
        }
        StartCoroutine(_changeToIngamePhase2());
    }

	/// <summary>
	/// The snake is created only after the 0.75-second fade-out and one more frame; the game mode
	/// starts right after.
	/// </summary>
	private IEnumerator _changeToIngamePhase2()
	{		
		Gamelogic.Instance.actGameCamera.gameObject.SetActive(true);

        GUI2D.Instance.CreateHUD();
		GUI2D.Instance.FadeOut(0.75f);
		yield return new WaitForSeconds(0.75f);
		yield return null;
		
		Gamelogic.GM().createSnake();
        Gamelogic.Instance.startGameMode();
	}

    private bool checkDailyBonus()
    {
        return false;
    }

    /// <summary>
    /// Coming from gambling, only the cameras are swapped and the lighting is left as it is. Coming
    /// from Ingame, the fade is skipped.
    /// </summary>
    private	IEnumerator	enterSnakeSelection(eGameState prevState)
	{
		if(prevState != eGameState.SnakeGambling)
		{
            if(prevState != eGameState.Ingame)
            {
			    GUI2D.Instance.CreateFadeGUI(true, 0.75f);
			    yield return new WaitForSeconds(0.75f);
            }
			
			Gamelogic.Instance.actGameCamera.gameObject.SetActive(false);
			menuCamera.gameObject.SetActive(true);
            // Lighting moves from the preset of the user's theme to preset 0 for the menu view.
            yield return StartCoroutine(changeLights(getLightPreset(User.Instance.getRoadTheme()), 0));
		}
        else
        {
            Gamelogic.Instance.actGameCamera.gameObject.SetActive(false);
            menuCamera.gameObject.SetActive(true);
        }

		GUI2D.Instance.ShowSnakeSelectionGUI();
	}

	/// <summary>
	/// The follow-up tutorial is marked complete only if GOLD_IS_SEXY is already completed.
	/// </summary>
	public	void	leaveSnakeSelectionGUI()
	{
		menuCamera.gameObject.SetActive(false);
		if(User.Instance.isTutorialCompleted((int)Constants.eTutorial.GOLD_IS_SEXY))
		{
			User.Instance.completeTutorial((int)Constants.eTutorial.CLOSE_SNAKE_SELECTION_AFTER_GOLD_TUTORIAL);
		}
	}

    /// <summary>
    /// Only when coming from Ingame are the game camera turned off and the lighting switched to
    /// preset 0; from any other state, just the gambling camera is enabled.
    /// </summary>
    private IEnumerator changeToSnakeGambling(eGameState state)
    {
        if (state == eGameState.Ingame)
        {
            Gamelogic.Instance.actGameCamera.gameObject.SetActive(false);
            gamblingCamera.gameObject.SetActive(true);
            yield return StartCoroutine(changeLights(getLightPreset(User.Instance.getRoadTheme()), 0));
        }
        else
        {
            gamblingCamera.gameObject.SetActive(true);        
        }
        yield return null;

        GUI2D.Instance.ShowSnakeGamblingGUI();
    }

    public void leaveSnakeGambling()
    {
        gamblingCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// For snake items, a restored purchase adds the snake and saves without a popup. A new
    /// purchase goes through the snake purchase GUI if it is open, or else adds and saves directly,
    /// and then shows a popup with the snake's name. An item of -1 means no snake, and only a
    /// non-restored purchase shows the error popup. Other items are matched in the switch;
    /// unmatched ones do nothing.
    /// </summary>
    public void purchaseSucceeded(string item, bool restored)
    {
        if (Constants.isSnakeIAP(item))
        {
            int iapItem = Constants.getIAPInfo(item).item;
            if (iapItem != -1)         // valid snake!
            {
                if (restored)                          // restored
                {
                    User.Instance.addSnake(iapItem);
                    User.Instance.saveData();
                }
                else
                {
                    if(GUI2D.Instance != null && GUI2D.Instance.SnakePurchaseGUI != null )
                    {
                        GUI2D.Instance.SnakePurchaseGUI.onPurchaseSuccessful();
                    }
                    else
                    {
                        User.Instance.addSnake(iapItem);
                        User.Instance.saveData();
                    }
                    GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.SNAKE_IAP_TITLE), string.Format(Localization.Instance.getText(Constants.eLocStrings.PURCHASE_NEW_SNAKE), GameBalance.getSnakeInfo(iapItem).name), true);
                }
            }
            else if(!restored)
            {
                GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.SNAKE_IAP_TITLE), Localization.Instance.getText(Constants.eLocStrings.PURCHASE_ERROR_MESSAGE), true);
            }
        }
        else
        {
            switch(item)
            {
                case "com.galnodex.special_offer_1":
                    if(!restored)
                    {
                        GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.SNAKE_IAP_TITLE), Localization.Instance.getText(Constants.eLocStrings.PURCHASE_SPEACIAL_OFFER), true);
                        // If the special offer GUI is open, it handles completion; otherwise the
                        // offer is applied here. Restored purchases apply it without a popup.
                        if (GUI2D.Instance != null && GUI2D.Instance.SpecialOffer != null)
                        {
                            GUI2D.Instance.SpecialOffer.onPurchaseFinished();
                        }
                        else
                        {
                            specialOfferActivated();
                        }
                    }
                    else
                    {
                        specialOfferActivated();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The coin reward and the reset of the next fixed reward round happen only while the user is
    /// not yet premium; later calls just set the flag again and save.
    /// </summary>
    public void specialOfferActivated()
    {
        User.Instance.specialOfferActivated();
        if( !User.Instance.PremiumUser )
        {
            User.Instance.addCoin(GameBalance.SPECIAL_OFFER_COIN_REWARD);            
            User.Instance.NextFixedRewardRound = User.Instance.GamblingRound;
        }
        User.Instance.PremiumUser = true;
        User.Instance.saveData();
    }

    /// <summary>
    /// This overload treats the purchase as new, not restored.
    /// </summary>
    public void purchaseSucceeded(string item)
    {
        purchaseSucceeded(item, false);
    }

    public void exitFromGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Coroutines on GUI2D, Gamelogic and this component are stopped and all clips halted, the
    /// first three after null checks, before the purchase, ad and game services managers are
    /// deinitialized.
    /// </summary>
    void OnApplicationQuit()
    {
        Log("Application ending after " + Time.time + " seconds");

        GameServicesManager.Instance.checkLogin();

        if ( GUI2D.Instance != null )
        {
            GUI2D.Instance.StopAllCoroutines();
        }
        if ( Gamelogic.Instance != null )
        {
            Gamelogic.Instance.StopAllCoroutines();
        }
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.stopAllClips();
        }
        this.StopAllCoroutines();

        IAPManager.Instance.deInit();
        GalnoDex.AdManager.Instance.deInit();
        GameServicesManager.Instance.deInit();
    }
}
