using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// Turns a player's typed lines into what the host would give the game: button clicks, keys and time.
public static class Host
{
	// Starts the game as the device would: scene 0 with the save kept in savePath.
	public static void Start(string savePath)
	{
		EngineHost.Reset();
		EngineHost.PlayerPrefsPath = savePath;
		// a new process: the game's state is read anew from the save, the store opened anew with nothing paid
		User.reload();
		IAPManager.Instance.deInit();
		Localization.Instance.loadLangFile(User.Instance.SupportedLang);
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene((int)GameScenes.Splash);
		EngineHost.Run(2.5f);
	}

	// One typed line; returns false on quit.
	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;

		switch (words[0])
		{
			case "click":
				if (words.Length < 3)
					throw new ArgumentException("click <Window> <handler> [argument]");
				Click(words[1], words[2], words.Skip(3).ToArray());
				EngineHost.Frame();
				break;
			case "key":
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				EngineHost.Frame();
				EngineHost.Frame();
				break;
			case "wait":
				EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				EngineHost.Print(Show());
				break;
			case "network":
				EngineHost.Reachability = words.Length > 1 && words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				throw new ArgumentException("unknown command: " + words[0] + " (click, key, wait, show, network on|off, quit)");
		}
		return !EngineHost.QuitRequested;
	}

	// Presses the shown button of the open window whose onClick, wired in the prefab, calls that handler (with that argument).
	public static void Click(string window, string handler, params string[] args)
	{
		Transform[] open = GUI2D.Instance == null ? new Transform[0] : GUI2D.Instance.getRootCanvas().transform.Cast<Transform>()
			.Where(w => w.gameObject.activeInHierarchy).ToArray();
		Transform target = open.LastOrDefault(w => windowName(w) == window);
		if (target == null)
			throw new ArgumentException("no open " + window);
		// a popup's background takes the taps meant for the windows under it
		Transform popup = open.Skip(Array.IndexOf(open, target) + 1).LastOrDefault(w => w.GetComponent<Popup>() != null);
		if (popup != null)
			throw new ArgumentException(window + " is behind " + windowName(popup));

		// a button passing an object is named by it
		UnityEngine.UI.Button button = target.GetComponentsInChildren<UnityEngine.UI.Button>().FirstOrDefault(b => b.onClick.GetPersistentMethodName() == handler
			&& b.onClick.GetPersistentArgument()?.name == args.FirstOrDefault());
		if (button == null)
			throw new ArgumentException(window + " shows no button " + string.Join(" ", new[] { handler }.Concat(args)));
		button.onClick.Invoke();
	}

	// a window is named by its script, the name `click` takes
	static string windowName(Transform window)
	{
		MonoBehaviour script = window.GetComponents<MonoBehaviour>().FirstOrDefault(m => m.GetType().Assembly != typeof(MonoBehaviour).Assembly);
		return script != null ? script.GetType().Name : window.name.Replace("(Clone)", "");
	}

	// The screen as text: the open windows with their labels, and in a run the snake and the road ahead.
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		if (GUI2D.Instance != null)
		{
			foreach (Transform window in GUI2D.Instance.getRootCanvas().transform)
			{
				if (!window.gameObject.activeInHierarchy)
					continue;
				IEnumerable<string> labels = window.GetComponentsInChildren<UnityEngine.UI.Text>()
					.Select(t => t.text).Where(t => !string.IsNullOrEmpty(t));
				sb.AppendLine("[" + windowName(window) + "] " + string.Join(" | ", labels));
			}
		}

		GameMode gm = Gamelogic.GM();
		if (gm != null && gm.snake != null && gm.snake.Count > 0 && gm.snake[0] != null)
		{
			Vector3 head = gm.snake[0].transform.position;
			sb.AppendLine("snake: head cell (" + Mathf.FloorToInt(head.x) + "," + Mathf.FloorToInt(head.z) + ") length " + gm.snake.Count
				+ " score " + gm.Score + (gm.isIngame() ? "" : gm.isEndgame() ? " (dead)" : " (waiting)"));
			IEnumerable<string> ahead = UnityEngine.Object.FindObjectsOfType<RoadObject>()
				.Where(o => o.transform.position.z >= head.z - 0.5f && o.transform.position.z < head.z + 12f)
				.OrderBy(o => o.transform.position.z).ThenBy(o => o.transform.position.x)
				.Select(o => o.objectType + "(" + Mathf.FloorToInt(o.transform.position.x) + "," + Mathf.FloorToInt(o.transform.position.z) + ")");
			sb.AppendLine("ahead: " + string.Join(" ", ahead));
		}
		return sb.ToString().TrimEnd();
	}
}
