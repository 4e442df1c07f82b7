using UnityEngine;

/// <summary>
/// Raycast that chooses whether solid colliders, triggers or both count as hits.
/// </summary>
public static class PhysicsCast
{
	public enum ColliderType
	{
		OnlyCollider,
		OnlyTrigger,
		Both
	}

	// The nearest hit of the chosen kind.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask, ColliderType type)
	{
		hit = default(RaycastHit);
		bool found = false;
		RaycastHit[] hits = Physics.RaycastAll(origin, direction, distance, layerMask);
		for (int i = 0; i < hits.Length; i++)
		{
			bool isTrigger = hits[i].collider.isTrigger;
			if ((type == ColliderType.OnlyCollider && isTrigger) || (type == ColliderType.OnlyTrigger && !isTrigger))
				continue;
			if (!found || hits[i].distance < hit.distance)
			{
				hit = hits[i];
				found = true;
			}
		}
		return found;
	}
}
