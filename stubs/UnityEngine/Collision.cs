// Stand-ins for UnityEngine.Collision and ContactPoint (what OnCollisionEnter receives): plain
// stand-ins written from their callers.
namespace UnityEngine
{
	public struct ContactPoint
	{
		internal ContactPoint(Vector3 point, Collider thisCollider) { this.point = point; this.thisCollider = thisCollider; }

		public Vector3 point { get; }
		public Collider thisCollider { get; }
	}

	public class Collision
	{
		internal Collision(Collider thisCollider, Collider other, Vector3 point)
		{
			collider = other;
			rigidbody = other.attachedRigidbody;
			contacts = new ContactPoint[] { new ContactPoint(point, thisCollider) };
		}

		// The other side.
		public Collider collider { get; }
		public Rigidbody rigidbody { get; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public ContactPoint[] contacts { get; }
	}
}
