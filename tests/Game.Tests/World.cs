using System;
using System.IO;
using BrataRen.Bounzy;
using UnityEngine;

// A fresh world for each test, as a new process would have it: no objects, and PlayerPrefs in a new empty folder.
static class World
{
	public static void Fresh()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		// What a new process starts without: the tutorial triggers of an earlier run.
		TutorialController.context = new TutorialContext();
	}

	// What the program writes to the log while the action runs.
	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
