/*
 * Each LateUpdate places the arrow at target and turns it on the horizontal plane toward
 * lookTarget. It hides the arrow with zero scale when lookTarget is missing, too near, too far, or
 * show is off. It then recomputes the arrow's tilt offset from its heading relative to target's
 * facing.
 */
using UnityEngine;
using DG.Tweening;

public class MissionArrow : MonoBehaviour {

	public Transform target;
	public Transform lookTarget;
	public Vector3 angleOffset;
	public Material arrowMat;

	public float value1 = 15f;
	public float value2 = 20f;

	public bool show = true;

	void Start()
	{

	}

	public void ChangeColor( Color color )
	{
		arrowMat.SetColor ("_Color", color);
	}

	Vector3 point;
	Vector3 point2;

	void LateUpdate()
	{
		if(lookTarget == null)
		{
			transform.localScale = Vector3.zero;
			return;
		}
		transform.position = target.position;
		transform.LookAt( lookTarget.transform.position );
		transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
		transform.Rotate( angleOffset );

		point = lookTarget.transform.position;
		point.y = transform.position.y;
		// This is a horizontal distance only, since point's height was set to the arrow's height.
		// The arrow shows only between 20 and 3000 units.
		if(Vector3.Distance(point,transform.position) < 20f || Vector3.Distance(point,transform.position) > 3000f)
		{
			transform.localScale = Vector3.zero;
		}
		else{
			transform.localScale = Vector3.one;
		}

		if(!show)
		{
			transform.localScale = Vector3.zero;
		}

		//箭头角度比较
		point = target.forward;
		point.y = 0f;
		point = point.normalized; 

		point2 = transform.forward;
		point2.y = 0f;
		point2 = point2.normalized;

		// ab is 1 when the arrow points straight ahead of or behind target, and 0 when it points
		// sideways. For example, at 45° ab is 0.5, so with the defaults the tilt is x 7.5 and z
		// 10. The new offset takes effect at the next frame's Rotate.
		float angle = Vector3.Angle(point,point2)-90f;
		float ab = Mathf.Abs(angle)/90f;

		angleOffset.x = ab * value1;
		angleOffset.z = (1f-ab) * value2;

	}
}
