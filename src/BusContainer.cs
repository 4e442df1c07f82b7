using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The people aboard and the person prefab loader. The scene's instance is the singleton; one is
/// made when there is none.
/// </summary>
public class BusContainer : MonoBehaviour
{
	private static BusContainer sington;

	public GameObject peoplePrefabLoader;
	public List<DancePeople> inbusPersons = new List<DancePeople>();
	public List<GameObject> ClonePersons = new List<GameObject>();

	public static BusContainer GetSington()
	{
		if (sington == null) {
			GameObject _g = new GameObject();
			_g.name = "BusContainerSington";
			sington = _g.AddComponent<BusContainer>();
		}
		return sington;
	}

	void Awake()
	{
		sington = this;
	}

	public DancePeople GetRandomInBusPerson()
	{
		return inbusPersons[Random.Range(0, inbusPersons.Count)];
	}
}
