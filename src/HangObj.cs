using UnityEngine;

/// <summary>
/// A load the player's hook can carry. It needs a Rigidbody: hooked it is carried kinematic,
/// let go it falls.
/// </summary>
public class HangObj : MonoBehaviour
{
	public void SetHooked()
	{
		HelicopterHook hook = CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().hook;
		transform.SetParent(hook.transform);
		transform.position = hook.transform.position;
		GetComponent<Rigidbody>().isKinematic = true;
		hook.HookedObj = gameObject;
	}

	public void SetUnHooked()
	{
		HelicopterHook hook = CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().hook;
		transform.parent = null;
		Rigidbody body = GetComponent<Rigidbody>();
		body.isKinematic = false;
		body.useGravity = true;
		hook.HookedObj = null;
	}
}
