// Stand-in for UnityEngine.RectTransform: a Transform whose anchors sit at its parent's pivot, so the
// anchored position is the local position. A plain stand-in written from its callers.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D
		{
			get { return localPosition; }
			set { localPosition = value; }
		}
	}
}
