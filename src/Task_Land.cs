/*
 * Completes once the helicopter succeeds in the park area. While active, Update watches
 * parkArea.succeed, then hides the area, returns control and the timer to the player, and
 * completes, which removes this node from the main targets.
 */
using UnityEngine;
using DG.Tweening;
using milaTor.Widget;

public class Task_Land : MissionNode {
	public ParkArea parkArea;
	private bool doOnce = true;

	public override void MissionInit ()
	{
		base.MissionInit ();
		parkArea.gameObject.SetActive (false);
	}

	public override void MissionStart ()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Add (transform);
		base.MissionStart ();
		parkArea.gameObject.SetActive (true);
	}
		
	public override void GetExData ()
	{
		base.GetExData ();
	}
	void Update()
	{
		if (isActive && parkArea.succeed)
		{
			if (doOnce)
			{
				// doOnce is cleared first so completion runs a single time even though Update
				// keeps running.
				doOnce = false;
				parkArea.gameObject.SetActive(false);				
				CarParkGameRule.single.userCar.isCanUse = true;
				CarParkGameRule.single.decreaseTime = true;
				MissionComplete ();
			}
		}
	}

	public override void MissionComplete ()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Remove (transform);
		parkArea.gameObject.SetActive (false);
		base.MissionComplete ();
	}

}
