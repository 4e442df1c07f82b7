// Stand-in for UnityEngine.Handheld: a plain stand-in written from its callers; there is no device
// to vibrate.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}
}
