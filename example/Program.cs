using System;
using System.IO;
using UnityEngine;

// Starts the game and plays it from typed lines: click <Window> <handler> [argument], key <KeyCode>,
// wait <seconds>, show, quit. The save is kept in the file given as the first argument (default: snake-save.json).
public static class Program
{
	public static void Main(string[] args)
	{
		string save = Path.GetFullPath(args.Length > 0 ? args[0] : "snake-save.json");
		Host.Start(save);
		EngineHost.Print(Host.Show());

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Host.Execute(line))
					break;
			}
			catch (Exception e)
			{
				Exception inner = e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				EngineHost.Print("error: " + inner.Message);
			}
		}
	}
}
