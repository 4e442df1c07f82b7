// Stand-in for UnityEngine.GameObject: name, tag, layer, activity, components, Find and messages.
// A plain stand-in written from its callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Searches by name or tag run over EngineLoop's registered objects and skip inactive ones. Any
	/// tag string is accepted, so a tag that was never declared finds nothing in this stub, unlike
	/// Unity, which throws.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;
		internal bool keepOnLoad;
		Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true, false)
		{
		}

		// inScene is false while a Resources asset or a copy is being built.
		internal GameObject(string name, bool inScene, bool rect)
		{
			this.name = name;
			ownTransform = (Transform)AttachComponent(rect ? typeof(RectTransform) : typeof(Transform));
			if (inScene)
				EngineLoop.Register(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = ownTransform; t != null; t = t.parent)
				{
					if (!t.gameObject.active)
						return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				EngineLoop.ActivityChanged(this, !was);
		}

		internal Component AttachComponent(Type type)
		{
			Component c = (Component)NewInstance(type);
			c.owner = this;
			InitSerialized(c, typeof(Component), 0);
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			Component c = AttachComponent(typeof(T));
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && inScene && activeInHierarchy)
				EngineLoop.Wake(mb);
			return (T)c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			results.Clear();
			CollectInChildren(results, false);
		}

		// The object itself first, then its children depth first; inactive objects are skipped unless asked for.
		internal void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
			{
				if (c is T)
					list.Add((T)(object)c);
			}
			foreach (Transform child in ownTransform.children.ToArray())
				child.gameObject.CollectInChildren(list, includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!EngineLoop.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = ownTransform; t != null; t = t.parent)
				received |= EngineLoop.SendToObject(t.gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The whole name must match, so a name containing slashes is never read as a path through
		/// the hierarchy, unlike Unity's Find, which treats it as one.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.objects)
			{
				if (!go.destroyed && go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in EngineLoop.objects)
			{
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
					list.Add(go);
			}
			return list.ToArray();
		}
	}
}
