using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry of EasyPrefabNode's flat, depth-ordered layout: the prefab, its local pose, its saved
/// values and the saved poses of its EasyPrefabPoint children.
/// </summary>
[Serializable]
public class EasyPrefabNodeData
{
	public GameObject prefab;
	public string name;
	public int depth;
	public Vector3 position;
	public Vector3 angle;
	public Vector3 scale = Vector3.one;
	public GameObject instance;
	public List<EasyPrefabsStringData> exData = new List<EasyPrefabsStringData>();
	public List<EasyPrefabPointData> pointDataList = new List<EasyPrefabPointData>();
	public bool isFirsrOfChild;
}
