// Stand-in for UnityEngine.SendMessageOptions. A plain stand-in written from its callers.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
