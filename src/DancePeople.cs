/*
 * Moves a person along a list of points at a set speed each frame, turning only about the vertical
 * axis. On the last point it switches to idle and calls the given callback once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A person of the rescue missions: walks a path of points, stands on the ground, idles.
/// </summary>
public class DancePeople : MonoBehaviour
{
	// Index of the path point being walked to.
	public int nowPoint;
	public bool walkToTarget;
	public bool isClimpUp;
	public bool isCompleteRoad;
	public LayerMask groundLayer = -1;

	List<Transform> path;
	float speed;
	TweenCallback onArrived;

	public void WalkToTarget(List<Transform> path, float speed, TweenCallback onArrived)
	{
		this.path = path;
		this.speed = speed;
		this.onArrived = onArrived;
		nowPoint = 0;
		walkToTarget = true;
		isCompleteRoad = false;
		SetWalking(true);
	}

	void Update()
	{
		if (!walkToTarget)
			return;
		if (nowPoint < path.Count) {
			Vector3 target = path[nowPoint].position;
			Vector3 dir = target - transform.position;
			dir.y = 0f;
			// When the person is already on the point the direction is about zero, so the facing
			// is kept.
			if (dir.magnitude > 0.001f)
				transform.forward = dir;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			// Within 0.01 of a point it counts as reached and the next point is taken; an empty
			// path ends on the first frame.
			if (Vector3.Distance(transform.position, target) > 0.01f)
				return;
			nowPoint++;
			if (nowPoint < path.Count)
				return;
		}
		walkToTarget = false;
		isCompleteRoad = true;
		PlayIdle();
		if (onArrived != null)
			onArrived();
	}

	public void SetGroundPosition()
	{
		RaycastHit hit;
		// The ray starts one unit up, so ground up to a unit above the feet is still found.
		if (Physics.Raycast(transform.position + Vector3.up, Vector3.down, out hit, 100f, groundLayer))
			transform.position = hit.point;
	}

	public void PlayIdle()
	{
		SetWalking(false);
	}

	void SetWalking(bool walking)
	{
		Animator animator = GetComponent<Animator>();
		if (animator != null)
			animator.SetBool("IsWalking", walking);
	}
}
