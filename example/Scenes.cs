/*
 * Builds each scene's objects in code through the builders that EngineHost.RegisterScene ties to
 * scene indices, so Register must run before any scene loads, as Host.Start does before loading
 * the splash. The splash builder makes the THPManager, a SoundManager and the GUI canvas. The game
 * builder makes the cameras, Game, Gamelogic, RoadGenerator and Storage, sets their references,
 * then adds its own SoundManager and GUI. The three theme scenes get only an empty Lights object.
 */
using System;
using System.Linq;
using UnityEngine;

// The host's part: the objects of the game's scenes, as Unity would load them from the scene files,
// with the inspector's references set.
public static class Scenes
{
	// THPManager's inspector setting: not Invalid, every road after the start road is this pattern
	public static eRoadPatternType DebugPattern = eRoadPatternType.Invalid;

	public static void Register()
	{
		EngineHost.RegisterScene((int)GameScenes.Splash, buildStart);
		EngineHost.RegisterScene((int)GameScenes.Game, buildGame);
		EngineHost.RegisterScene((int)GameScenes.Default, () => new GameObject("Lights"));
		EngineHost.RegisterScene((int)GameScenes.Desert, () => new GameObject("Lights"));
		EngineHost.RegisterScene((int)GameScenes.Forest, () => new GameObject("Lights"));
	}

	static void buildStart()
	{
		// DebugPattern is read only here, when the splash scene is built, so it must be set before
		// Host.Start loads that scene.
		new GameObject("THPManager").AddComponent<THPManager>().DEBUG_PATTERN = DebugPattern;
		addSoundManager();
		addGUI();
	}

	static void buildGame()
	{
		Camera menuCamera = addCamera("MenuCamera", false);
		Camera gamblingCamera = addCamera("GamblingCamera", false);
		// Only the main camera starts active; the menu, gambling and per-theme game cameras are
		// made inactive.
		Camera mainCamera = addCamera("Main Camera", true);
		mainCamera.transform.position = new Vector3(5.57f, 12.28f, -1.25f);

		Game game = new GameObject("Game").AddComponent<Game>();
		game.menuCamera = menuCamera;
		game.gamblingCamera = gamblingCamera;
		game.menuWorlds = new Transform[] { new GameObject("MenuWorld").transform };

		Gamelogic logic = new GameObject("Gamelogic").AddComponent<Gamelogic>();
		logic.gameWorld = new GameObject("GameWorld").transform;
		logic.mainCamera = mainCamera;
		// One inactive camera per eRoadTheme name, named GameCamera plus that name; the array
		// follows Enum.GetNames order, so gameCameras[i] belongs to the i-th theme name.
		logic.gameCameras = Enum.GetNames(typeof(eRoadTheme)).Select(n => addCamera("GameCamera" + n, false)).ToArray();

		new GameObject("RoadGenerator").AddComponent<RoadGenerator>().mainCamera = mainCamera;
		new GameObject("Storage").AddComponent<Storage>();
		addSoundManager();
		addGUI();
	}

	static Camera addCamera(string name, bool active)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		return go.AddComponent<Camera>();
	}

	static void addSoundManager()
	{
		SoundManager sm = new GameObject("SoundManager").AddComponent<SoundManager>();
		// One clip per eSoundClip2D name, named after it, in Enum.GetNames order, so clips[i]
		// matches the i-th name.
		sm.clips = Enum.GetNames(typeof(SoundManager.eSoundClip2D)).Select(n => new AudioClip(n)).ToArray();
	}

	static void addGUI()
	{
		GameObject go = new GameObject("GUI2D");
		go.AddComponent<RectTransform>();
		go.AddComponent<Canvas>();
		GUI2D gui = go.AddComponent<GUI2D>();
		// Resources.Load returns null for a missing prefab, the cast keeps that null and
		// GetComponent then throws, so both prefabs must exist under Resources/GUI.
		gui.p_PopupBgrGUI = ((GameObject)Resources.Load("GUI/PopupBgr")).GetComponent<PopupBgrGUI>();
		gui.ingameText = ((GameObject)Resources.Load("GUI/IngameText")).GetComponent<RectTransform>();
		// Both sprite arrays are filled by position: DPAD then Pro, and unpressed then pressed.
		gui.controlMethods = new Sprite[] { new Sprite("DPAD"), new Sprite("Pro") };
		gui.dpadIcons = new Sprite[] { new Sprite("dpad"), new Sprite("dpadPressed") };
	}
}
