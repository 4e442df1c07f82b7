// Stand-in for the Game Data Editor runtime's GDEDataExtensions: typed reads from a record's
// dictionary. A plain stand-in written from its callers.
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
	public static class GDEDataExtensions
	{
		const string SchemaField = "_gdeSchema";

		static bool TryGet(Dictionary<string, object> dict, string key, out object value)
		{
			value = null;
			return dict != null && key != null && dict.TryGetValue(key, out value) && value != null;
		}

		// Each TryGet answers false and the type's default when the field is missing or of another type.
		public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool result)
		{
			object value;
			bool found = TryGet(dict, key, out value) && value is bool;
			result = found && (bool)value;
			return found;
		}

		public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int result)
		{
			object value;
			bool found = TryGet(dict, key, out value) && (value is int || value is float);
			result = found ? Convert.ToInt32(value) : 0;
			return found;
		}

		public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float result)
		{
			object value;
			bool found = TryGet(dict, key, out value) && (value is int || value is float);
			result = found ? Convert.ToSingle(value) : 0f;
			return found;
		}

		public static bool TryGetString(this Dictionary<string, object> dict, string key, out string result)
		{
			object value;
			TryGet(dict, key, out value);
			result = value as string;
			return result != null;
		}

		// dict maps record keys to records (the data dictionary): builds a T from the record named key
		// when that record is of T's schema, with its saved values read over the defaults.
		public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T result) where T : IGDEData, new()
		{
			object value;
			string schema;
			result = default(T);
			TryGet(dict, key, out value);
			Dictionary<string, object> record = value as Dictionary<string, object>;
			if (!record.TryGetString(SchemaField, out schema) || schema != SchemaOf<T>())
			{
				return false;
			}
			result = new T();
			result.LoadFromDict(key, record);
			return true;
		}

		// The field of dict named key is an array of record keys.
		public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> result) where T : IGDEData, new()
		{
			object value;
			TryGet(dict, key, out value);
			List<object> keys = value as List<object>;
			result = keys == null ? null : ToCustomList<T>(keys.ConvertAll(x => x as string));
			return result != null;
		}

		internal static List<T> ToCustomList<T>(List<string> keys) where T : IGDEData, new()
		{
			List<T> list = new List<T>();
			foreach (string key in keys)
			{
				T item;
				if (GDEDataManager.DataDictionary.TryGetCustom(key, out item))
				{
					list.Add(item);
				}
			}
			return list;
		}

		// The keys of every record of T's schema, in the data file's order.
		public static List<string> GetKeysList<T>() where T : IGDEData
		{
			List<string> keys = new List<string>();
			string schema = SchemaOf<T>();
			foreach (KeyValuePair<string, object> record in GDEDataManager.DataDictionary)
			{
				string recordSchema;
				if ((record.Value as Dictionary<string, object>).TryGetString(SchemaField, out recordSchema) && recordSchema == schema)
				{
					keys.Add(record.Key);
				}
			}
			return keys;
		}

		// The schema is the class name without "GDE" and "Data": GDECarData -> "Car", GDELevelDataData -> "LevelData".
		static string SchemaOf<T>()
		{
			string name = typeof(T).Name;
			return name.Substring(3, name.Length - 7);
		}
	}
}
