using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the enabled MiniMapPoints; points add and remove themselves as they are enabled and disabled.
/// </summary>
public class MiniMap : MonoBehaviour
{
	public List<MiniMapPoint> points = new List<MiniMapPoint>();

	void OnEnable()
	{
		// Takes in the points that were enabled before the map was.
		points.Clear();
		MiniMapPoint[] found = FindObjectsOfType<MiniMapPoint>();
		for (int i = 0; i < found.Length; i++)
		{
			if (found[i].enabled)
				points.Add(found[i]);
		}
	}
}
