using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the example's host, as typed lines would, with a save of its own.
public abstract class GameTest : IDisposable
{
	string save;

	public void Dispose()
	{
		// Each test deletes its own save. The pattern is static and would carry into the next
		// test, since tests run one after another.
		File.Delete(save);
		Scenes.DebugPattern = eRoadPatternType.Invalid;
	}

	// a new player
	protected void newSave()
	{
		if (save != null)
			File.Delete(save);
		// A GUID in the name keeps tests from ever sharing a save file.
		save = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid() + ".json");
	}

	// a start of the game: a later start finds the save of the one before
	protected void start()
	{
		if (save == null)
			newSave();
		// The same seed on every start makes roads and random draws repeat from run to run.
		UnityEngine.Random.InitState(7);
		EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		EngineHost.Output = line => { };
		Host.Start(save);
	}

	// a new player who chose English and accepted the ads, in the main menu with the welcome tutorial read; with a
	// state, started again with it (restartWith)
	protected void startInMenu(Action<User> state = null)
	{
		newSave();
		start();
		play("click LocalizationGUI OnLangChanged ENG", "click LocalizationGUI OnConfirmLang", "click UserConsentPopup onAcceptUserConsent", "wait 4", "click TutorialPopup onOk");
		if (state != null)
			restartWith(state);
	}

	// what the game would have left in the save is set and saved, and the game started again
	protected void restartWith(Action<User> state)
	{
		state(user);
		// Saved before the start so that the new start loads this state.
		user.saveData();
		start();
	}

	// a run of that mode from the main menu, every tutorial done; with a pattern, every road after the start one is it
	protected void startRun(eGameModes mode = eGameModes.Normal, eRoadPatternType pattern = eRoadPatternType.Invalid, Action<User> state = null)
	{
		Scenes.DebugPattern = pattern;
		startInMenu(u =>
		{
			for (int i = 0; i < Constants.TUTORIALS; i++)
				u.completeTutorial(i);
			u.setGameMode(mode);
			state?.Invoke(u);
		});
		// Five seconds cover the countdown; the run is in game only after it.
		play("click MainMenu onPlay", "wait 5");
		Assert.True(gm.isIngame());
	}

	protected static void waitUntil(Func<bool> done, float seconds = 20f)
	{
		// Time counts in game frames, not wall time; the final assert fails the test if the
		// condition is still false after the limit.
		for (float t = 0f; t < seconds && !done(); t += EngineHost.FrameTime)
			EngineHost.Frame();
		Assert.True(done());
	}

	protected static Vector3 head => gm.snake[0].transform.position;

	protected void play(params string[] lines)
	{
		foreach (string line in lines)
			Host.Execute(line);
	}

	protected static string screen => Host.Show();
	protected static GameMode gm => Gamelogic.GM();
	protected static User user => User.Instance;

	protected static bool printed(string text) => EngineHost.Printed.Any(line => line.Contains(text));

	protected static T open<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
