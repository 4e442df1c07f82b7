// Stand-in for DOTween's DOVirtual (DG.Tweening). A plain stand-in written from its callers.
namespace DG.Tweening
{
	public static class DOVirtual
	{
		// Calls back after delay seconds, in unscaled time unless ignoreTimeScale is false.
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Tween t = new Tween(null, delay);
			t.unscaled = ignoreTimeScale;
			t.onComplete = callback;
			return t;
		}
	}
}
