// Stand-in for UnityEngine.Time; EngineLoop advances it each frame. A plain stand-in written from its callers.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static float timeScale { get; set; } = 1f;
	}
}
