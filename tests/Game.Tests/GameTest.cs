using System;
using System.IO;
using UnityEngine;

// Every test starts from an empty scene, fresh saved data and no input; the engine's state is
// static, so the tests run one after another (xunit.runner.json).
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests");
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
	}

	// Runs the action with the engine's log caught and returns what it printed (a script error
	// the engine caught shows as an "Error:" line).
	protected static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
	}
}
