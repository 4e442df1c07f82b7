using UnityEngine;
using DG.Tweening;

namespace milaTor.Widget
{
	// A UI part that shows and hides itself. Its id is its GameObject's name; the static calls act
	// on every UITween in the scene with that id, shown or hidden. A show scales the part up from
	// zero over duration; a hide deactivates it.
	public class UITween : MonoBehaviour
	{
		// Shown again when CityScene plays its tweens after a reload.
		public bool autoPlay = false;
		public float duration = 0.3f;

		Vector3 shownScale;
		bool scaleKept = false;

		// Shows the part with its tween and returns how long the show takes.
		public float Show ()
		{
			Play (true, false, true);
			return duration;
		}

		// show picks the tween's direction, active the object's state at the end (a part hidden but
		// left active sits at zero scale). Without a tween, or on an inactive part, it ends at once.
		void Play (bool show, bool withoutTween, bool active)
		{
			if (!scaleKept) {
				shownScale = transform.localScale;
				scaleKept = true;
			}
			transform.DOKill ();
			bool tween = !withoutTween && duration > 0 && (show || gameObject.activeSelf);
			if (show || active) {
				gameObject.SetActive (true);
			}
			if (!tween) {
				End (show, active);
				return;
			}
			if (show) {
				transform.localScale = Vector3.zero;
			}
			transform.DOScale (show ? shownScale : Vector3.zero, duration).OnComplete (() => End (show, active));
		}

		void End (bool show, bool active)
		{
			transform.localScale = show || !active ? shownScale : Vector3.zero;
			gameObject.SetActive (active);
		}

		// Every UITween with this id, inactive ones included (found through the engine, since an
		// object that starts inactive never runs Awake to join a list of our own).
		static UITween[] Find (string tweenId)
		{
			return System.Array.FindAll (FindObjectsOfType<UITween> (true), t => t.name == tweenId);
		}

		// immediately: true shows or hides at once, without the tween.
		public static void ShowTween (string tweenId, bool immediately)
		{
			foreach (UITween t in Find (tweenId)) {
				t.Play (true, immediately, true);
			}
		}

		public static void HideTween (string tweenId, bool immediately)
		{
			foreach (UITween t in Find (tweenId)) {
				t.Play (false, immediately, false);
			}
		}

		public static void SetTweenShow (string[] tweenIds)
		{
			for (int i = 0; i < tweenIds.Length; i++) {
				ShowTween (tweenIds [i], false);
			}
		}

		public static void ToggleToState (string tweenId, bool state, bool active, bool withoutTween)
		{
			foreach (UITween t in Find (tweenId)) {
				t.Play (state, withoutTween, active);
			}
		}
	}
}
