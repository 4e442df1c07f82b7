// Stand-in for UnityEngine.Application: the loaded scene's name, scene loads and the data folder.
// A plain stand-in written from its callers; scenes are built by the host in code, so a load builds nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static readonly List<string> levels = new List<string>();

		public static string loadedLevelName { get; internal set; } = "";

		// The folder named by GAME_DATA_PATH, else the working folder.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Directory.GetCurrentDirectory() : path;
			}
		}

		// Destroys every object not kept by DontDestroyOnLoad and tells the rest with OnLevelWasLoaded.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			if (!levels.Contains(name))
				levels.Add(name);
			foreach (GameObject go in EngineLoop.objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
					EngineLoop.Kill(go);
			}
			foreach (GameObject go in EngineLoop.objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live)
						EngineLoop.Send(mb, "OnLevelWasLoaded", levels.IndexOf(name), true);
				}
			}
		}

		// There is no scene file to add; the load is only logged.
		public static void LoadLevelAdditive(string name)
		{
			Debug.Log("Application: load level additive " + name);
		}
	}
}
