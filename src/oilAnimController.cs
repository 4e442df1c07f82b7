/*
 * Cycles an Animator through states 1 to 5 on fixed timers and spawns box props during the 2-to-3
 * step. point counts the time spent in the current state and is reset on each switch.
 */
using UnityEngine;
using DG.Tweening;

public class oilAnimController : MonoBehaviour {

	private Animator anim;
	public float point;
	public Transform boxPosition1;
	public Transform boxPosition2;
	public GameObject boxPrefab;

	private bool hasBox1 = false;
	public float boxClear1 = 3.8f;
	public float boxClear2 = 12f;

	void Awake(){
		anim = this.GetComponent<Animator> ();

	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		point += Time.deltaTime;

		// Durations per state are 1.5, 3.5, 2, 1.5 and 2 s, for a 10.5 s loop. Any other animpoint
		// value never advances.
		if (point >= 1.5f && anim.GetInteger ("animpoint") == 1) {
			anim.SetInteger ("animpoint", 2);
			point = 0;
		} else if (point >= 3.5f && anim.GetInteger ("animpoint") == 2) {
			anim.SetInteger ("animpoint", 3);
			if (!hasBox1) {
				// The first box follows boxPosition1 and is destroyed after boxClear1. 0.1 s later
				// a second, unparented box appears at boxPosition2 and lasts boxClear2.
				var box1 = Instantiate (boxPrefab, boxPosition1.position, Quaternion.identity);
				box1.transform.SetParent (boxPosition1);
				hasBox1 = true;
				Destroy (box1, boxClear1);
				DOVirtual.DelayedCall (boxClear1 + 0.1f, () => {
					var box2 = Instantiate (boxPrefab, boxPosition2.position, Quaternion.identity);
					Destroy (box2, boxClear2);
					
				});
				// hasBox1 clears after 4 s, well inside the 10.5 s loop, so every cycle spawns
				// boxes again.
				DOVirtual.DelayedCall (4f, () => {
					hasBox1 = false;
					
				});
			}
			point = 0;
		} else if (point >= 2f && anim.GetInteger ("animpoint") == 3) {
			anim.SetInteger ("animpoint", 4);
			point = 0;
		} else if (point >= 1.5f && anim.GetInteger ("animpoint") == 4) {
			anim.SetInteger ("animpoint", 5);
			point = 0;
		} else if (point >= 2f && anim.GetInteger ("animpoint") == 5) {
			anim.SetInteger ("animpoint", 1);
			point = 0;
		}
		
	}
}
