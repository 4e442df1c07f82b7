// Stand-in for UnityEngine.RaycastHit: a plain stand-in written from its callers.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
		{
			this.collider = collider;
			this.point = point;
			this.normal = normal;
			this.distance = distance;
		}

		public Collider collider { get; }
		public Vector3 point { get; }
		public Vector3 normal { get; }
		public float distance { get; }
		/// <summary>
		/// Collider's transform; Unity prefers an attached rigidbody's.
		/// </summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
