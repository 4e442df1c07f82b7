// Stand-ins for UnityEngine.Events.UnityEvent and UnityAction: plain stand-ins written from their
// callers. Listeners added in code are not copied with their object, as in Unity.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call)
		{
			calls += call;
		}

		public void Invoke()
		{
			if (calls != null)
				calls();
		}
	}
}
