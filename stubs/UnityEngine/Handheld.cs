// Stand-in for UnityEngine.Handheld: a plain stand-in written from its callers; there is no device
// to vibrate, so a vibration is only counted.
namespace UnityEngine
{
	public static class Handheld
	{
		// How often the phone was asked to vibrate, so tests can see it.
		public static int Vibrations;

		public static void Vibrate()
		{
			Vibrations++;
		}
	}
}
