// Stand-in for CnControls' CnInputManager: virtual axes set by on-screen sticks.
// A plain stand-in written from its callers.
using System.Collections.Generic;

namespace CnControls
{
	public static class CnInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// An axis nobody has set reads 0.
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		// For the host's drag stick (the touch device) and for the joysticks.
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		internal static void Reset()
		{
			axes.Clear();
		}
	}
}
