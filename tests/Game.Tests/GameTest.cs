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

	public void Dispose()
	{
		EngineLoop.Reset();
	}
}
