using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saves the local poses of this object's children (SaveData) and puts them back (SetData), so a
/// layout keeps where its points were moved to.
/// </summary>
public class EasyPrefabPoint : MonoBehaviour
{
	public List<EasyPrefabPointData> dataList = new List<EasyPrefabPointData>();

	public void SaveData()
	{
		dataList = new List<EasyPrefabPointData>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			EasyPrefabPointData data = new EasyPrefabPointData();
			data.position = child.localPosition;
			data.angle = child.localEulerAngles;
			data.scale = child.localScale;
			dataList.Add(data);
		}
	}

	// Entries match children by index.
	public void SetData()
	{
		for (int i = 0; i < dataList.Count && i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			child.localPosition = dataList[i].position;
			child.localEulerAngles = dataList[i].angle;
			child.localScale = dataList[i].scale;
		}
	}
}
