// Stand-in for UnityEngine.Object: fake null, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType.
// A plain stand-in written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Treats a destroyed object as null. Instantiate copies a hierarchy by reflection and
	/// registers the copy with EngineLoop. Destroy adds the object with a due time to EngineLoop's
	/// pending list instead of removing it at once.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// Unity's fake null: a destroyed object equals null.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null, default(Quaternion));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, position, rotation);
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, null, default(Quaternion));
		}

		// A GameObject (or a component's object) is copied with its children and components; the copy is a live
		// scene object that gets Awake and OnEnable at its given pose (the original's world pose by default).
		static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : original as GameObject;
			if (source == null)
			{
				Object asset = (Object)NewInstance(original.GetType());
				CopyFields(original, asset, original.GetType(), typeof(Object), null);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (var pair in map)
			{
				if (pair.Key is Transform || !(pair.Key is Component))
					continue;
				Type stop = pair.Key is MonoBehaviour ? typeof(MonoBehaviour) : pair.Key is Behaviour ? typeof(Behaviour) : typeof(Component);
				CopyFields(pair.Key, pair.Value, pair.Key.GetType(), stop, map);
				if (pair.Key is Behaviour)
					((Behaviour)pair.Value).isEnabled = ((Behaviour)pair.Key).isEnabled;
			}
			foreach (var pair in map)
			{
				if (pair.Value is GameObject)
					EngineLoop.Register((GameObject)pair.Value);
			}
			if (copy.activeSelf)
				EngineLoop.ActivateTree(copy);
			return comp != null ? (Object)map[comp] : copy;
		}

		// Builds the copy of a hierarchy: objects, transforms and empty components, without running anything.
		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, false, source.transform is RectTransform);
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null)
				go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				map[c] = go.AttachComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Copies every instance field declared from type up to (not including) stop. As in Unity, delegates and
		// other unserialized references (dictionaries, enumerators...) keep the value the constructor gave them.
		static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map, int depth = 0)
		{
			// Private fields without SerializeField and public fields marked NonSerialized are
			// copied here as well. Unity's Instantiate copies only serialized fields and leaves
			// the rest at the values the constructor gives them.
			for (Type t = type; t != null && t != stop && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value == null || f.FieldType.IsValueType || Copyable(value.GetType()))
						f.SetValue(to, CopyValue(value, map, depth));
				}
			}
		}

		static bool Copyable(Type t)
		{
			return t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)
				|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				|| (t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false));
		}

		// Lists, arrays and [Serializable] classes are copied; references into the copied hierarchy are re-pointed.
		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null)
				return null;
			Type t = value.GetType();
			if (value is Object)
			{
				object mapped;
				return map != null && map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (t == typeof(string) || t.IsPrimitive || t.IsEnum || depth > 10 || (t.IsValueType && (t.Assembly != typeof(Object).Assembly || t.Namespace == "UnityEngine")))
				return value;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					dst.Add(CopyValue(item, map, depth + 1));
				return dst;
			}
			if (!t.IsValueType && !Copyable(t))
				return value;
			object copy = t.IsValueType ? value : NewInstance(t);
			CopyFields(value, copy, t, typeof(object), map, depth + 1);
			return copy;
		}

		// As Unity's serializer does, a serialized field left null (a string, array, list or [Serializable] class)
		// gets an empty value.
		internal static void InitSerialized(object target, Type stop, int depth)
		{
			for (Type t = target.GetType(); t != null && t != stop && t != typeof(object) && depth < 7; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(target) != null)
						continue;
					if (ft == typeof(string))
						f.SetValue(target, "");
					else if (ft.IsArray)
						f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(target, Activator.CreateInstance(ft));
					else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && Copyable(ft))
					{
						object value = NewInstance(ft);
						InitSerialized(value, typeof(object), depth + 1);
						f.SetValue(target, value);
					}
				}
			}
		}

		internal static object NewInstance(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				EngineLoop.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
				EngineLoop.Kill(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>(false);
		}

		// Live components (or objects) on active objects in the scene; Resources assets are not in it.
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			var list = new List<T>();
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || (!includeInactive && !go.activeInHierarchy))
					continue;
				if (go is T)
					list.Add(go as T);
				foreach (Component c in go.components)
				{
					if (c is T)
						list.Add(c as T);
				}
			}
			return list.ToArray();
		}
	}
}
