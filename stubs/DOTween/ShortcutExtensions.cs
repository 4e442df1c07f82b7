// Stand-in for DOTween's shortcut extensions on Transform and UI.Image (DG.Tweening).
// A plain stand-in written from its callers.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, duration, endValue, () => target.localPosition, v => target.localPosition = v);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return To(target, duration, new Vector3(0, endValue, 0), () => new Vector3(0, target.localPosition.y, 0),
				v => { Vector3 p = target.localPosition; p.y = v.y; target.localPosition = p; });
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return To(target, duration, new Vector3(0, endValue, 0), () => new Vector3(0, target.position.y, 0),
				v => { Vector3 p = target.position; p.y = v.y; target.position = p; });
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, duration, endValue, () => target.localScale, v => target.localScale = v);
		}

		// Colours are not relative here: no caller asks for it.
		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			Tweener t = new Tweener(target, duration);
			Color a = endValue, b = endValue;
			t.startup = () => a = target.color;
			t.apply = p => target.color = new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
			return t;
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return TweenRunner.Kill(target, complete);
		}

		// The start value is read when the tween starts (after its delay); relative adds endValue to it.
		static Tweener To(Component target, float duration, Vector3 endValue, Func<Vector3> get, Action<Vector3> set)
		{
			Tweener t = new Tweener(target, duration);
			Vector3 from = Vector3.zero, to = endValue;
			t.startup = () => { from = get(); to = t.relative ? from + endValue : endValue; };
			t.apply = p => set(from + (to - from) * p);
			return t;
		}
	}
}
