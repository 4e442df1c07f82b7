// Stand-in for the Game Data Editor runtime's GDEDataManager: the records of the game data file and
// their saved values. A plain stand-in written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public static class GDEDataManager
	{
		// The data file the game ships: Resources/gde_data.json beside the assembly.
		const string DataFileName = "gde_data";

		static Dictionary<string, object> dataDictionary;

		// Record key -> record (field name -> default value; "_gdeSchema" names its schema).
		// Loaded on first use when Init was not called before.
		public static Dictionary<string, object> DataDictionary
		{
			get
			{
				if (dataDictionary == null)
				{
					Init(DataFileName);
				}
				return dataDictionary;
			}
		}

		// Loads Resources/<dataFileName>.json: {"<recordKey>": {"_gdeSchema": "Car", "field": value, ...}, ...}.
		// A custom field holds the other record's key, a list is an array of keys.
		public static bool Init(string dataFileName)
		{
			dataDictionary = new Dictionary<string, object>();
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", dataFileName + ".json");
			if (!File.Exists(path))
			{
				return false;
			}
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
			{
				foreach (JsonProperty record in doc.RootElement.EnumerateObject())
				{
					dataDictionary[record.Name] = ToValue(record.Value);
				}
			}
			return true;
		}

		static object ToValue(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						dict[p.Name] = ToValue(p.Value);
					}
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
					{
						list.Add(ToValue(item));
					}
					return list;
				case JsonValueKind.Number:
					int i;
					if (e.TryGetInt32(out i))
					{
						return i;
					}
					return e.GetSingle();
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
			}
			return null;
		}

		public static bool Get(string key, out Dictionary<string, object> data)
		{
			object record = null;
			if (key != null)
			{
				DataDictionary.TryGetValue(key, out record);
			}
			data = record as Dictionary<string, object>;
			return data != null;
		}

		// Deletes the saved value, so the record's default is read again.
		public static void ResetToDefault(string itemName, string fieldName)
		{
			PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
		}

		public static void SetBool(string key, bool val)
		{
			PlayerPrefs.SetInt(key, val ? 1 : 0);
		}

		public static void SetInt(string key, int val)
		{
			PlayerPrefs.SetInt(key, val);
		}

		public static void SetFloat(string key, float val)
		{
			PlayerPrefs.SetFloat(key, val);
		}

		public static void SetString(string key, string val)
		{
			PlayerPrefs.SetString(key, val ?? "");
		}

		// A custom field is saved as the key of the record it points to.
		public static void SetCustom<T>(string key, T val) where T : IGDEData
		{
			PlayerPrefs.SetString(key, val == null ? "" : val.Key);
		}

		// A list is saved as a JSON array of the records' keys.
		public static void SetCustomList<T>(string key, List<T> val) where T : IGDEData
		{
			List<string> keys = val == null ? new List<string>() : val.ConvertAll(x => x.Key);
			PlayerPrefs.SetString(key, JsonSerializer.Serialize(keys));
		}

		// Every getter answers the saved value, or defaultVal when nothing is saved under key.
		public static bool GetBool(string key, bool defaultVal)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, 0) != 0 : defaultVal;
		}

		public static int GetInt(string key, int defaultVal)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, defaultVal) : defaultVal;
		}

		public static float GetFloat(string key, float defaultVal)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key, defaultVal) : defaultVal;
		}

		public static string GetString(string key, string defaultVal)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, defaultVal) : defaultVal;
		}

		// A saved key that names no record of T's schema answers null.
		public static T GetCustom<T>(string key, T defaultVal) where T : IGDEData, new()
		{
			if (!PlayerPrefs.HasKey(key))
			{
				return defaultVal;
			}
			T result;
			DataDictionary.TryGetCustom(PlayerPrefs.GetString(key, ""), out result);
			return result;
		}

		public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : IGDEData, new()
		{
			if (!PlayerPrefs.HasKey(key))
			{
				return defaultVal;
			}
			return GDEDataExtensions.ToCustomList<T>(JsonSerializer.Deserialize<List<string>>(PlayerPrefs.GetString(key, "[]")));
		}
	}
}
