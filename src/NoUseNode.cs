/*
 * Mission node with no task of its own: starting it completes it at once through the base class.
 */
using milaTor.Widget;
using DG.Tweening;
using UnityEngine;

public class NoUseNode: MissionNode
{
	public override void MissionInit()
	{
		base.MissionInit();
	}

	public override void MissionStart()
	{
		base.MissionStart();
		MissionComplete();
	}

	public override void MissionComplete()
	{
		base.MissionComplete();
    }
}
