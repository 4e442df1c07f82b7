using System.Collections.Generic;
using UnityEngine;

// One segment of a bar; a lit segment is active.
public class PropertyDisplayer : MonoBehaviour
{
	// Lights the first value × Count segments and darkens the rest, for value in 0..1. For
	// example, 0.42 on 10 segments lights 4.
	public static void Fill (List<PropertyDisplayer> list, float value)
	{
		int lit = Mathf.RoundToInt (Mathf.Clamp (value, 0, 1) * list.Count);
		for (int i = 0; i < list.Count; i++) {
			if (list [i] != null) {
				list [i].gameObject.SetActive (i < lit);
			}
		}
	}
}
