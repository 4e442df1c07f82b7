using UnityEngine;

/// <summary>
/// Tells skipButton which task a mission point carries: 1 a Task_LadderNode, 2 a
/// Task_ReleasePeopleNode.
/// </summary>
public class MissionNumber : MonoBehaviour
{
	public int i;
}
