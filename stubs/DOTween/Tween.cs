// Stand-in for DOTween's Tween, Tweener, TweenCallback, LoopType and Ease (DG.Tweening).
// A plain stand-in written from its callers.
using System;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum LoopType { Yoyo }

	public enum Ease { InOutSine }

	public class Tween
	{
		internal Object target;
		internal float duration, delay, time;
		internal int loops = 1;
		internal bool yoyo, relative, unscaled, started, killed;
		internal Ease ease = Ease.InOutSine;
		internal TweenCallback onComplete;
		internal Action startup;
		internal Action<float> apply;

		internal Tween(Object target, float duration)
		{
			this.target = target;
			this.duration = duration;
			TweenRunner.Add(this);
		}

		internal void Update(float dt)
		{
			// A tween of a destroyed target dies (Unity's null check).
			if (!ReferenceEquals(target, null) && target == null) { killed = true; return; }
			time += dt;
			if (time < delay) return;
			Start();
			float t = time - delay;
			int loop = duration > 0 ? (int)(t / duration) : 0;
			// Zero duration applies the end value at once.
			if (duration <= 0 || (loops > 0 && loop >= loops)) { Complete(); return; }
			float p = (t - loop * duration) / duration;
			if (yoyo && loop % 2 == 1) p = 1 - p;
			if (apply != null) apply(Eval(p));
		}

		void Start()
		{
			if (started) return;
			started = true;
			if (startup != null) startup();
		}

		// Jumps to the end (a yoyo with an even loop count ends where it began) and fires OnComplete.
		internal void Complete()
		{
			Start();
			killed = true;
			if (apply != null) apply(yoyo && loops % 2 == 0 ? 0f : 1f);
			if (onComplete != null) onComplete();
		}

		float Eval(float p)
		{
			return ease == Ease.InOutSine ? (float)(1 - Math.Cos(Math.PI * p)) / 2 : p;
		}
	}

	public class Tweener : Tween
	{
		internal Tweener(Object target, float duration) : base(target, duration) { }
	}
}
