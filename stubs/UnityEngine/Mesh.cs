// Stand-ins for UnityEngine.Mesh and MeshFilter: plain stand-ins written from their callers. A mesh
// keeps its arrays; its bounds follow its vertices (MeshCollider uses them).
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];

		public Vector3[] vertices
		{
			get { return m_Vertices; }
			set
			{
				m_Vertices = value;
				bounds = new Bounds();
				if (value == null || value.Length == 0)
					return;
				Vector3 min = value[0], max = value[0];
				foreach (Vector3 v in value)
				{
					min = Vector3.Min(min, v);
					max = Vector3.Max(max, v);
				}
				bounds = new Bounds((min + max) * 0.5f, max - min);
			}
		}

		public Vector2[] uv { get; set; }
		public Vector4[] tangents { get; set; }
		public int[] triangles { get; set; }
		public Vector3[] normals { get; set; }
		public Bounds bounds { get; private set; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}
}
