using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// Trigger point along a road spline: when the player's CarMainTrigger enters it, the traffic
/// system may spawn a car here that drives towards target.
/// </summary>
public class CreatCarTrigger : MonoBehaviour
{
	public EasyTrafficSystem rootSystem;
	public CurvySplineSegment target;

	// Keeps the first control point after tf (the last one when tf is past them all).
	public void GetTarget(CurvySpline spline, float tf)
	{
		for (int i = 0; i < spline.ControlPointCount; i++)
		{
			target = spline.ControlPoints[i];
			if (spline.SegmentToTF(target) > tf)
				return;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "CarMainTrigger")
		{
			rootSystem.CreatCar(this);
		}
	}
}
