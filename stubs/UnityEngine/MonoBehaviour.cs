// Stand-in for UnityEngine.MonoBehaviour: the game's scripts, with Invoke, CancelInvoke and StartCoroutine.
// A plain stand-in written from its callers; EngineLoop calls the message methods.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool live;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			EngineLoop.invokes.Add(new EngineLoop.Call { owner = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.invokes.RemoveAll(c => c.owner == this && c.method == methodName);
		}

		// Runs the routine at once up to its first yield, as Unity does.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var r = new EngineLoop.Routine { owner = this, handle = new Coroutine() };
			r.stack.Push(routine);
			EngineLoop.routines.Add(r);
			EngineLoop.Advance(r);
			return r.handle;
		}
	}
}
