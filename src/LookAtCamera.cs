using UnityEngine;

/// <summary>
/// Turns its object to face the main camera on the horizontal.
/// </summary>
public class LookAtCamera : MonoBehaviour
{
	void LateUpdate()
	{
		if (Camera.main == null)
			return;
		Vector3 dir = Camera.main.transform.position - transform.position;
		dir.y = 0f;
		if (dir.magnitude > 0.001f)
			transform.forward = dir;
	}
}
