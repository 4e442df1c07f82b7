// The stand-in engine's frame loop (Unity has no such API; a host or a test drives it): the scene's objects,
// message methods by reflection, Invoke, coroutines and Destroy. A plain stand-in written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Coroutine handle;
			public Coroutine wait;
			public float wake;
			public int frame;
			public bool stopped;
		}

		// Every live object in the scene, in creation order (Resources assets are not in it).
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static int frame;
		static double clock;

		// One frame in Unity's order.
		public static void Step(float dt)
		{
			frame++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			RunStarts();
			// FixedUpdate and the physics step run exactly once per Step and use the frame's
			// scaled delta. In Unity, a frame runs zero or more fixed steps of
			// Time.fixedDeltaTime.
			CallAll("FixedUpdate");
			Physics.Step(Time.deltaTime);
			CallAll("Update");
			RunInvokes();
			RunRoutines();
			DG.Tweening.TweenRunner.Step(Time.deltaTime, dt);
			CallAll("LateUpdate");
			RunDestroys();
		}

		public static void Run(float seconds, float dt)
		{
			int steps = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < steps; i++)
				Step(dt);
		}

		// Destroys every object (without calling their scripts) and resets time, for a fresh start.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				MarkDestroyed(go);
			objects.Clear();
			pendingDestroys.Clear();
			invokes.Clear();
			routines.Clear();
			Resources.Unload();
			frame = 0;
			clock = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
			Application.loadedLevelName = "";
			Physics.Reset();
			DG.Tweening.TweenRunner.Reset();
			CnControls.CnInputManager.Reset();
		}

		internal static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour)
					((MonoBehaviour)c).live = false;
			}
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.gameObject);
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (mb.live && !mb.started)
					{
						mb.started = true;
						any = true;
						Send(mb, "Start", null, false);
					}
				}
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.live && mb.started)
					Send(mb, message, null, false);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		static void RunInvokes()
		{
			var due = invokes.FindAll(c => c.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Call c in due)
			{
				if (!invokes.Remove(c) || c.owner == null)
					continue;
				if (!Send(c.owner, c.method, null, false))
					Debug.LogError("Trying to Invoke method: " + c.owner.GetType().Name + "." + c.method + " couldn't be called.");
			}
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!r.stopped && frame > r.frame && Time.time >= r.wake && (r.wait == null || r.wait.done))
					Advance(r);
			}
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time, a Coroutine its end;
		// a yielded IEnumerator runs nested.
		internal static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
					more = false;
					r.stack.Clear();
				}
				if (r.stopped)
					return;
				if (!more)
				{
					if (r.stack.Count > 0)
						r.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					r.stack.Push((IEnumerator)y);
					continue;
				}
				r.frame = frame;
				// Any other yielded value, such as WaitForEndOfFrame or WaitForFixedUpdate, only
				// waits for the next Step. In Unity, WaitForEndOfFrame resumes at the end of the
				// same frame.
				r.wake = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
				r.wait = y as Coroutine;
				return;
			}
			r.stopped = true;
			r.handle.done = true;
			routines.Remove(r);
		}

		static void Stop(MonoBehaviour mb)
		{
			foreach (Routine r in routines)
			{
				if (r.owner == mb)
				{
					r.stopped = true;
					r.handle.done = true;
				}
			}
			routines.RemoveAll(r => r.owner == mb);
			invokes.RemoveAll(c => c.owner == mb);
		}

		static void RunDestroys()
		{
			var due = new List<Object>();
			for (int i = pendingDestroys.Count - 1; i >= 0; i--)
			{
				if (pendingDestroys[i].Value <= Time.time)
				{
					due.Insert(0, pendingDestroys[i].Key);
					pendingDestroys.RemoveAt(i);
				}
			}
			foreach (Object o in due)
				Kill(o);
		}

		internal static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.inScene && go.activeInHierarchy)
					DeactivateTree(go);
				KillTree(go);
				go.transform.Detach();
				return;
			}
			Component c = obj as Component;
			// Destroying a Transform is silently ignored here, while Unity refuses it with an
			// error.
			if (c is Transform)
				return;
			if (c is MonoBehaviour)
				KillBehaviour((MonoBehaviour)c);
			obj.destroyed = true;
			if ((object)c != null)
				c.gameObject.components.Remove(c);
		}

		static void KillTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				KillTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
					KillBehaviour((MonoBehaviour)c);
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void KillBehaviour(MonoBehaviour mb)
		{
			Sleep(mb);
			Stop(mb);
			if (mb.awoken && !mb.destroyed)
				Send(mb, "OnDestroy", null, false);
		}

		// The object became active or inactive in the hierarchy (SetActive or a new parent).
		internal static void ActivityChanged(GameObject go, bool nowActive)
		{
			if (!go.inScene)
				return;
			if (nowActive)
				ActivateTree(go);
			else
				DeactivateTree(go);
		}

		internal static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
					Wake((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.active)
					ActivateTree(child.gameObject);
			}
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Sleep((MonoBehaviour)c);
					Stop((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.active)
					DeactivateTree(child.gameObject);
			}
		}

		// Awake once, then OnEnable if enabled; only for a live object active in the scene.
		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.inScene || !mb.gameObject.activeInHierarchy)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake", null, false);
			}
			if (mb.isEnabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.live = true;
				Send(mb, "OnEnable", null, false);
			}
		}

		internal static void Sleep(MonoBehaviour mb)
		{
			if (!mb.live)
				return;
			mb.live = false;
			Send(mb, "OnDisable", null, false);
		}

		// Calls the method on every script of an active object; false when none has it.
		internal static bool SendToObject(GameObject go, string name, object value)
		{
			if (go.destroyed || !go.activeInHierarchy)
				return false;
			bool found = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
					found |= Send((MonoBehaviour)c, name, value, true);
			}
			return found;
		}

		// Calls a message method found by name at any access level (methods only); a method without a
		// parameter is called without the value. Exceptions are logged and the frame goes on, as in Unity.
		internal static bool Send(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] methods = Methods(mb.GetType(), name);
			if (methods.Length == 0)
				return false;
			MethodInfo m = methods[0];
			foreach (MethodInfo candidate in methods)
			{
				if (candidate.GetParameters().Length == (hasValue ? 1 : 0))
					m = candidate;
			}
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (Exception e)
			{
				LogException(e);
			}
			return true;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (methodCache.TryGetValue((type, name), out found))
				return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && list.Count == 0; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1)
						list.Add(m);
				}
			}
			found = list.ToArray();
			methodCache[(type, name)] = found;
			return found;
		}

		static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			string text = e.ToString();
			int cut = text.IndexOf("   at System.Reflection.");
			Debug.LogError(cut > 0 ? text.Substring(0, cut).TrimEnd() : text);
		}
	}
}
