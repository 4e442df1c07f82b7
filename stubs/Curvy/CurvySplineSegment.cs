// Stand-in for Curvy's CurvySplineSegment (FluffyUnderware.Curvy): a control point, a child of its spline.
// A plain stand-in written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
	public class CurvySplineSegment : MonoBehaviour
	{
		// World position.
		public Vector3 Position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public bool IsFirstControlPoint
		{
			get { return Points().IndexOf(this) == 0; }
		}

		public bool IsLastControlPoint
		{
			get { List<CurvySplineSegment> points = Points(); return points.Count > 0 && points.IndexOf(this) == points.Count - 1; }
		}

		// The next point; a closed spline wraps to its first, an open one ends with null.
		public CurvySplineSegment NextControlPoint
		{
			get { return Neighbour(1); }
		}

		public CurvySplineSegment PreviousControlPoint
		{
			get { return Neighbour(-1); }
		}

		CurvySpline Spline
		{
			get { return transform.parent != null ? transform.parent.GetComponent<CurvySpline>() : null; }
		}

		List<CurvySplineSegment> Points()
		{
			CurvySpline spline = Spline;
			return spline != null ? spline.ControlPoints : new List<CurvySplineSegment>();
		}

		CurvySplineSegment Neighbour(int step)
		{
			List<CurvySplineSegment> points = Points();
			int i = points.IndexOf(this);
			if (i < 0) return null;
			i += step;
			if (Spline.Closed) i = (i + points.Count) % points.Count;
			return i >= 0 && i < points.Count ? points[i] : null;
		}
	}
}
