using UnityEngine;

/// <summary>
/// A fire (with a collider) that goes out once the helicopter's water has played on it for
/// burnTime seconds; then it hides itself.
/// </summary>
public class FirePoint : MonoBehaviour
{
	public float burnTime = 3f;
	public bool hasOver;
	float wetTime;

	void OnTriggerStay(Collider other)
	{
		HelicopterCtrl ctrl = other.GetComponentInParent<HelicopterCtrl>();
		if (hasOver || ctrl == null || other.gameObject != ctrl.water)
			return;
		wetTime += Time.deltaTime;
		if (wetTime < burnTime)
			return;
		hasOver = true;
		gameObject.SetActive(false);
	}
}
