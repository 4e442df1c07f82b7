using System;
using UnityEngine;

/// <summary>
/// The saved local pose of one child of an EasyPrefabPoint.
/// </summary>
[Serializable]
public class EasyPrefabPointData
{
	public Vector3 position;
	public Vector3 angle;
	public Vector3 scale = Vector3.one;
}
