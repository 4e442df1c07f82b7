using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The person prefabs; hands them out at random, ones not used yet first.
/// </summary>
public class PeoplePrefabLoader : MonoBehaviour
{
	public List<DancePeople> dancePeoplePrefabs = new List<DancePeople>();
	public List<DancePeople> usedDancePeoplePrefabList = new List<DancePeople>();

	public DancePeople RandomDancePeoplePrefab()
	{
		List<DancePeople> free = dancePeoplePrefabs.FindAll(p => !usedDancePeoplePrefabList.Contains(p));
		if (free.Count == 0)
			free = dancePeoplePrefabs;
		DancePeople prefab = free[Random.Range(0, free.Count)];
		if (!usedDancePeoplePrefabList.Contains(prefab))
			usedDancePeoplePrefabList.Add(prefab);
		return prefab;
	}
}
