using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPointHeight : MonoBehaviour {
	public MiniMap miniMap;
	public GameObject itemRoot;
	public float heightValue;
	public Text pointHeighText;
	public MiniMapPoint targetPoint;
	/// <summary>
	/// F0 rounds to whole units, e.g. 12.6 shows "13".
	/// </summary>
	public string pointHeightValueFormat = "{0:F0}";
	public List<MiniMapPoint> points = new List<MiniMapPoint> ();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		FreshPointHeight ();
	}

	//to fresh height and point info
	public void FreshPointHeight() {
		// Runs first because it sets targetPoint.
		FreshItems ();
		FreshHeightValue ();
	}

	//to fresh the height value and text
	void FreshHeightValue() {
		UnlockTypePanel.ToggleOjectActive (itemRoot, targetPoint != null);
		if (targetPoint != null) {
			heightValue = CarParkGameRule.single.GetHeithValue (targetPoint.transform);
			if (pointHeighText != null) {
				pointHeighText.text = string.Format (pointHeightValueFormat, heightValue);
			}
		}
	}

	//to fresh the points
	void FreshItems() {
		points.Clear ();
		// Reset before the miniMap check so a missing map hides the item root.
		targetPoint = null;
		if (miniMap == null) {
			return;
		}
		for (int i = 0; i < miniMap.points.Count; i++) {
			if (miniMap.points [i].type != MiniMapPointType.Car) {
				points.Add (miniMap.points [i]);
			}
		}
		if (points.Count > 1) {
			Debug.LogError ("Error Point Count", miniMap.gameObject);
		}
		// Several candidates only log an error; the first is still used.
		targetPoint = (points.Count > 0) ? points [0] : null;
	}
}
