// Stand-in for UnityEngine.Resources: loads Resources/<path>.json beside the assembly once, as a data asset
// ({"type": ..., fields}) or a prefab (name, tag, layer, active, position, eulerAngles, scale, components,
// children), kept out of the scene. A plain stand-in written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static Object Load(string path)
		{
			Object asset;
			if (cache.TryGetValue(path, out asset))
				return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file))
				return null;
			var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
			{
				JsonElement e = doc.RootElement;
				string name = Path.GetFileName(path);
				JsonElement type;
				if (e.TryGetProperty("type", out type))
				{
					asset = (Object)Object.NewInstance(FindType(type.GetString()));
					asset.name = name;
					SetMembers(asset, e, null);
					Object.InitSerialized(asset, typeof(Object), 0);
				}
				else
				{
					var pending = new List<KeyValuePair<Component, JsonElement>>();
					GameObject root = BuildNode(e, null, name, pending);
					foreach (var pair in pending)
						SetMembers(pair.Key, pair.Value, root);
					asset = root;
				}
			}
			cache[path] = asset;
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		// Forgets the loaded assets (EngineLoop.Reset), so the next Load reads them again.
		internal static void Unload()
		{
			foreach (Object asset in cache.Values)
			{
				if (asset is GameObject)
					EngineLoop.MarkDestroyed((GameObject)asset);
				asset.destroyed = true;
			}
			cache.Clear();
		}

		static GameObject BuildNode(JsonElement e, GameObject parent, string defaultName, List<KeyValuePair<Component, JsonElement>> pending)
		{
			JsonElement v, components;
			bool hasComponents = e.TryGetProperty("components", out components);
			bool rect = false;
			if (hasComponents)
			{
				foreach (JsonElement c in components.EnumerateArray())
					rect |= c.GetProperty("type").GetString() == "RectTransform";
			}
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : defaultName, false, rect);
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			if (e.TryGetProperty("tag", out v))
				go.tag = v.GetString();
			if (e.TryGetProperty("layer", out v))
				go.layer = v.GetInt32();
			if (e.TryGetProperty("active", out v))
				go.active = v.GetBoolean();
			if (e.TryGetProperty("position", out v))
				go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("eulerAngles", out v))
				go.transform.localEulerAngles = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("scale", out v))
				go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), null);
			if (hasComponents)
			{
				foreach (JsonElement c in components.EnumerateArray())
				{
					Type type = FindType(c.GetProperty("type").GetString());
					Component comp = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AttachComponent(type);
					pending.Add(new KeyValuePair<Component, JsonElement>(comp, c));
				}
			}
			if (e.TryGetProperty("children", out v))
			{
				foreach (JsonElement child in v.EnumerateArray())
					BuildNode(child, go, "GameObject", pending);
			}
			return go;
		}

		// A class of the game or the engine, by its name.
		static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found))
				return found;
			foreach (Type t in typeof(Object).Assembly.GetTypes())
			{
				if (t.FullName == name || (t.Name == name && found == null))
					found = t;
			}
			if (found == null)
				throw new InvalidDataException("Resources: no class named " + name);
			types[name] = found;
			return found;
		}

		// Sets members by name: a field at any access level, else a settable property.
		static void SetMembers(object target, JsonElement e, GameObject root)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "type")
					continue;
				for (Type t = target.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(p.Name, Members);
					if (f != null)
					{
						f.SetValue(target, Convert(p.Value, f.FieldType, root));
						break;
					}
					PropertyInfo prop = t.GetProperty(p.Name, Members);
					if (prop != null && prop.SetMethod != null)
					{
						prop.SetValue(target, Convert(p.Value, prop.PropertyType, root));
						break;
					}
				}
			}
		}

		static object Convert(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string))
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool))
				return v.GetBoolean();
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive)
				return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t.IsArray)
			{
				Array array = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray())
					array.SetValue(Convert(item, t.GetElementType(), root), i++);
				return array;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement item in v.EnumerateArray())
					list.Add(Convert(item, t.GetGenericArguments()[0], root));
				return list;
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				// The path of an object inside the prefab: "" is the root, "Panel/Time" a grandchild.
				string path = v.GetString();
				Transform found = root == null ? null : path == "" ? root.transform : root.transform.Find(path);
				if (found == null)
					return null;
				return t == typeof(GameObject) ? (object)found.gameObject : found.gameObject.GetComponent(t);
			}
			object value;
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (v.ValueKind == JsonValueKind.String)
				{
					Object asset = Load(v.GetString());
					return t.IsInstanceOfType(asset) ? asset : null;
				}
				JsonElement type;
				value = Object.NewInstance(v.TryGetProperty("type", out type) ? FindType(type.GetString()) : t);
			}
			else
				value = t.IsValueType ? Activator.CreateInstance(t) : Object.NewInstance(t);
			SetMembers(value, v, root);
			if (!t.IsValueType)
				Object.InitSerialized(value, typeof(object), 0);
			return value;
		}
	}
}
