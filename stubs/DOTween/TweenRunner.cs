// Stand-in for DOTween's update loop (DG.Tweening): the engine loop steps it once a frame.
// A plain stand-in written from its callers.
using System.Collections.Generic;

namespace DG.Tweening
{
	internal static class TweenRunner
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween tween)
		{
			tweens.Add(tween);
		}

		// Tweens made during a step (e.g. in an OnComplete) start on the next step.
		internal static void Step(float scaledDt, float unscaledDt)
		{
			tweens.RemoveAll(t => t.killed);
			foreach (Tween t in tweens.ToArray())
				if (!t.killed) t.Update(t.unscaled ? unscaledDt : scaledDt);
			tweens.RemoveAll(t => t.killed);
		}

		internal static int Kill(object target, bool complete)
		{
			int count = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed || !ReferenceEquals(t.target, target)) continue;
				count++;
				if (complete && t.loops > 0) t.Complete();
				t.killed = true;
			}
			return count;
		}

		internal static void Reset()
		{
			tweens.Clear();
		}
	}
}
