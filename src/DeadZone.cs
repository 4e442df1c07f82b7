/*
 * Ends the run when an object named "ParkCube" enters or leaves this trigger. It only does so once
 * a 5-second grace period has passed; the period starts at Start and starts again on each level
 * load.
 */
using UnityEngine;
using DG.Tweening;

public class DeadZone : MonoBehaviour {
	public bool isCanDead;

	public Color color;

	public void Start()
	{
		DOVirtual.DelayedCall (5f, delegate {
			isCanDead = true;
		});
	}

	void OnLevelWasLoaded(int level)
	{
		// Disarm first, so the new level also gets the full 5 seconds before contacts count.
		isCanDead = false;
		DOVirtual.DelayedCall (5f, delegate {
			isCanDead = true;
		});
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = color;
		Gizmos.DrawCube (transform.position, transform.localScale);
	}

	void OnTriggerExit( Collider other )
	{
		if(!isCanDead)
			return;
		if(other.gameObject.name == "ParkCube")
		{
			CarParkGameRule.single.CarDead();
		}
	}

	void OnTriggerEnter( Collider other )
	{
		if(!isCanDead)
			return;
		if(other.gameObject.name == "ParkCube")
		{
			CarParkGameRule.single.CarDead();
		}
	}
}
