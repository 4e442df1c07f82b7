using DG.Tweening;
using UnityEngine;

/// <summary>
/// The cargo hook under the helicopter; HookedObj is what hangs on it (set by HangObj).
/// </summary>
public class HelicopterHook : MonoBehaviour
{
	public float downDistance = 10f;
	// Task_MoveObjs waits 2.667 s for the hook to come down.
	public float playTime = 2.667f;
	public GameObject HookedObj;
	float upY;

	void Awake()
	{
		upY = transform.localPosition.y;
	}

	public void HookPlayDown()
	{
		transform.DOKill();
		transform.DOLocalMoveY(upY - downDistance, playTime);
	}

	public void HookPlayUp()
	{
		transform.DOKill();
		transform.DOLocalMoveY(upY, playTime);
	}
}
