using System.Collections.Generic;
using UnityEngine;
using milaTor.Widget;

// A group of UI parts shown together.
public class UITweenList : MonoBehaviour
{
	public List<UITween> tweens = new List<UITween> ();

	// Shows every part and returns how long the longest show takes.
	public float ShowTweens ()
	{
		float longest = 0;
		for (int i = 0; i < tweens.Count; i++) {
			if (tweens [i] != null) {
				float time = tweens [i].Show ();
				if (time > longest)
					longest = time;
			}
		}
		return longest;
	}
}
