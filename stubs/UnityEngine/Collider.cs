// Stand-ins for UnityEngine.Collider, BoxCollider and MeshCollider: plain stand-ins written from their
// callers. Each is a box: its local box moved and scaled by the object's world position and lossy scale.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// The Rigidbody on this object or a parent.
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		// The world box; false when the collider has no shape.
		internal virtual bool WorldBox(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			return false;
		}

		internal bool WorldBox(Vector3 localCenter, Vector3 localSize, out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 center = transform.position + Vector3.Scale(scale, localCenter);
			Vector3 size = Vector3.Scale(scale, localSize);
			Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
			min = center - half;
			max = center + half;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool WorldBox(out Vector3 min, out Vector3 max) { return WorldBox(center, size, out min, out max); }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }

		// The mesh's bounds.
		internal override bool WorldBox(out Vector3 min, out Vector3 max)
		{
			if (sharedMesh == null)
				return base.WorldBox(out min, out max);
			return WorldBox(sharedMesh.bounds.center, sharedMesh.bounds.size, out min, out max);
		}
	}
}
