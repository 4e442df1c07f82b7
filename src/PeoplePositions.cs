using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spots of a mission where people wait to be picked up and where dropped people walk to.
/// </summary>
public class PeoplePositions : MonoBehaviour
{
	public List<Transform> emptyGetInPosition = new List<Transform>();
	public List<Transform> getOffPosition = new List<Transform>();

	public Transform RandomGetInPosition()
	{
		return emptyGetInPosition[Random.Range(0, emptyGetInPosition.Count)];
	}

	public Transform RandomGetOffPosition()
	{
		return getOffPosition[Random.Range(0, getOffPosition.Count)];
	}
}
