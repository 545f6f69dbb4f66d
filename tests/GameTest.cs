using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the example's host, as typed lines would, with a save of its own.
public abstract class GameTest : IDisposable
{
	readonly string save = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid() + ".json");

	public void Dispose()
	{
		File.Delete(save);
	}

	protected void start()
	{
		UnityEngine.Random.InitState(7);
		EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		EngineHost.Output = line => { };
		Host.Start(save);
	}

	// a new player who chose English and accepted the ads, in the main menu with the welcome tutorial read
	protected void startInMenu()
	{
		start();
		play("click LocalizationGUI OnConfirmLang", "click UserConsentPopup onAcceptUserConsent", "wait 4", "click TutorialPopup onOk");
	}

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
