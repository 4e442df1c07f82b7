// Stand-in for UnityEngine.Animator: a plain stand-in written from its callers. It keeps its
// parameters (a copy starts without them, as in Unity); nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode
	{
		Normal,
		AnimatePhysics,
		UnscaledTime
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public AnimatorUpdateMode updateMode { get; set; }

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetInteger(string name, int value)
		{
			ints[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			return ints.TryGetValue(name, out value) ? value : 0;
		}
	}
}
