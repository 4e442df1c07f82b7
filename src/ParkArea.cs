using UnityEngine;

/// <summary>
/// A landing pad. center is its trigger that keeps the ParkCube (its groundLayer is the ParkCube's
/// layer); succeed turns true once the ParkCube has stayed there for holdTime, landed where
/// needLanded is set.
/// </summary>
public class ParkArea : MonoBehaviour
{
	public HookTrigger center;
	public Transform bestStopPosition;
	public Transform AutomaticStopPosition;
	public bool needLanded;
	public bool succeed;
	public float holdTime = 1f;
	float holdTimer;

	// Each showing of the pad is a new try; succeed stays as it was while the pad is hidden.
	void OnEnable()
	{
		succeed = false;
		holdTimer = 0f;
	}

	void Update()
	{
		bool landed = !needLanded || CarParkGameRule.single.userCar.state == Helicopter.HelicoperState.Land;
		if (center.target != null && landed)
			holdTimer += Time.deltaTime;
		else
			holdTimer = 0f;
		if (holdTimer >= holdTime)
			succeed = true;
	}
}
