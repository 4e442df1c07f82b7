using DG.Tweening;
using UnityEngine;

/// <summary>
/// Mission controls of the player's helicopter: the scripted move to a stop point, the ladder,
/// the hook and the water spray.
/// </summary>
public class HelicopterCtrl : MonoBehaviour
{
	public HelicopterLadder ladder;
	public HelicopterHook hook;
	// Child with a trigger collider; FirePoint burns out under it.
	public GameObject water;

	Transform moveTarget;
	Vector3 fromPosition;
	Quaternion fromRotation;
	float moveTime;
	float moveTimer;
	float stayTime;
	bool landed;
	TweenCallback onArrived;

	/// <summary>
	/// Moves to target's position and rotation over moveTime (at once when 0 or immediately), lands
	/// there if landed, then calls onArrived after stayTime. A new call drops the last one's onArrived.
	/// </summary>
	public void SetToPosition(Transform target, float moveTime, TweenCallback onArrived, bool landed, float stayTime, bool immediately = false)
	{
		this.DOKill();
		moveTarget = target;
		this.moveTime = immediately ? 0f : moveTime;
		this.onArrived = onArrived;
		this.landed = landed;
		this.stayTime = stayTime;
		moveTimer = 0f;
		fromPosition = transform.position;
		fromRotation = transform.rotation;
		Move(0f);
	}

	void Update()
	{
		if (moveTarget != null)
			Move(Time.deltaTime);
	}

	void Move(float dt)
	{
		moveTimer += dt;
		float p = moveTime > 0f ? Mathf.Clamp(moveTimer / moveTime, 0f, 1f) : 1f;
		transform.position = Vector3.Lerp(fromPosition, moveTarget.position, p);
		transform.rotation = Quaternion.Lerp(fromRotation, moveTarget.rotation, p);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		if (p < 1f)
			return;
		moveTarget = null;
		if (landed)
			GetComponent<Helicopter>().SetLand();
		if (onArrived != null)
			DOVirtual.DelayedCall(stayTime, onArrived, false).SetTarget(this);
	}

	public void OpenWater()
	{
		water.SetActive(true);
	}

	public void CloseWater()
	{
		water.SetActive(false);
	}
}
