using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
	// The stack of open panels. A panel is the Resources asset named after its WidgetName; the top
	// of the stack is the last one pushed.
	public class WidgetManager : MonoBehaviour
	{
		static WidgetManager sington;

		public static WidgetManager Instance {
			get {
				if (sington == null) {
					sington = new GameObject ("WidgetManager").AddComponent<WidgetManager> ();
				}
				return sington;
			}
		}

		List<GameObject> stack = new List<GameObject> ();

		// Open panels; ones destroyed with their scene no longer count.
		public int nowStackSize {
			get {
				stack.RemoveAll (w => w == null);
				return stack.Count;
			}
		}

		public Component GetWidget (WidgetName name)
		{
			for (int i = stack.Count - 1; i >= 0; i--) {
				if (stack [i] != null && stack [i].name == name.ToString ()) {
					return stack [i].transform;
				}
			}
			return null;
		}

		// The flags are the panel's display options (tween in, background mask, and so on); nothing
		// is drawn here, so they change nothing.
		public void Push (WidgetName name, bool withTween, bool withMask, bool hideBelow, bool closeBelow, bool blockInput)
		{
			GameObject panel = (GameObject)Instantiate (Resources.Load (name.ToString ()));
			panel.name = name.ToString ();
			stack.Add (panel);
		}

		public void Pop (bool withTween)
		{
			int count = nowStackSize;
			if (count == 0) {
				return;
			}
			Destroy (stack [count - 1]);
			stack.RemoveAt (count - 1);
		}
	}
}
