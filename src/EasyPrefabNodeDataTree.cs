using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One node of the layout while it is read from the hierarchy, with its child nodes in list.
/// </summary>
[Serializable]
public class EasyPrefabNodeDataTree
{
	public GameObject instance;
	public GameObject prefab;
	public string name;
	public Vector3 position;
	public Vector3 angle;
	public Vector3 scale = Vector3.one;
	public List<EasyPrefabsStringData> exData = new List<EasyPrefabsStringData>();
	public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();
}
