// Stand-in for DOTween's chained tween settings (DG.Tweening). A plain stand-in written from its callers.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		// loops -1 runs until killed.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.yoyo = loopType == LoopType.Yoyo;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
		{
			t.relative = isRelative;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		// DOKill on the target kills the tween.
		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.target = (UnityEngine.Object)target;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
}
