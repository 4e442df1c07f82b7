using System.Collections;
using UnityEngine;

/// <summary>
/// In the free modes its child tasks run one after another: starting it restarts the first, and each
/// finished one is closed and the next restarted, till the last is done. In level mode it is a plain
/// node.
/// </summary>
public class CareerMissionNode : MissionNode
{
	bool FreeMode
	{
		get { return ModeInfo.GetSington().nowModeType != ModeTypes.LevelMode; }
	}

	public override void MissionInit()
	{
		base.MissionInit();
		// Nothing else starts it in the free modes: it starts a frame after the scene's Start calls.
		if (FreeMode)
			StartCoroutine(DelayStart());
	}

	IEnumerator DelayStart()
	{
		yield return null;
		MissionStart();
	}

	public override void MissionStart()
	{
		if (!FreeMode) {
			base.MissionStart();
			return;
		}
		if (isActive)
			return;
		isActive = true;
		name = nodeName + "--Running...";
		RestartChild(0);
	}

	public void CompleteCareerMission(MissionNode node)
	{
		node.MissionClose();
		RestartChild(node.transform.GetSiblingIndex() + 1);
	}

	void RestartChild(int index)
	{
		if (index >= transform.childCount)
			return;
		MissionNode next = transform.GetChild(index).GetComponent<MissionNode>();
		if (next != null)
			next.MissionRestart();
	}
}
