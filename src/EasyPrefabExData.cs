using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of nodes that save extra values with an EasyPrefabNode layout: GetExData collects them as
/// text into dataList, SetExData writes them back into the public fields of the same names.
/// </summary>
public class EasyPrefabExData : MonoBehaviour
{
	public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();

	// Subclasses register their values after this call. A new list is made so that data handed
	// out by an earlier call stays as it was.
	public virtual void GetExData()
	{
		dataList = new List<EasyPrefabsStringData>();
	}

	public void RegisterValue<T>(T value, string valueName)
	{
		EasyPrefabsStringData data = new EasyPrefabsStringData();
		data.Name = valueName;
		data.value = Convert.ToString(value, CultureInfo.InvariantCulture);
		dataList.Add(data);
	}

	// Sets each public field named in the list from its text (bool, int, float, string, enums);
	// names with no such field and enum values that do not parse are skipped.
	public virtual void SetExData(List<EasyPrefabsStringData> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			FieldInfo field = GetType().GetField(list[i].Name, BindingFlags.Public | BindingFlags.Instance);
			if (field == null)
				continue;
			object value;
			if (field.FieldType.IsEnum)
			{
				if (!Enum.TryParse(field.FieldType, list[i].value, out value))
					continue;
			}
			else
			{
				value = Convert.ChangeType(list[i].value, field.FieldType, CultureInfo.InvariantCulture);
			}
			field.SetValue(this, value);
		}
	}
}
