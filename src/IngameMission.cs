using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The running mission's targets: the arrow points at the first main target; other targets are
/// only listed (the minimap draws them red).
/// </summary>
[System.Serializable]
public class IngameMission
{
	public List<Transform> mainTarget = new List<Transform>();
	public List<Transform> othertarget = new List<Transform>();
	public MissionArrow missionArrow;

	public void FreshArrow()
	{
		// No main target leaves the arrow without one, which hides it.
		if (missionArrow != null)
			missionArrow.lookTarget = mainTarget.Count > 0 ? mainTarget[0] : null;
	}
}
