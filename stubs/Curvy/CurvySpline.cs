// Stand-in for Curvy's CurvySpline (FluffyUnderware.Curvy): straight lines between the control points.
// A plain stand-in written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
	// TF runs 0..1 over the whole length by distance along the straight pieces, measured in the
	// spline's local space (a closed spline adds the last-to-first piece).
	public class CurvySpline : MonoBehaviour
	{
		public bool Closed;

		// The CurvySplineSegment children in sibling order, read live.
		public List<CurvySplineSegment> ControlPoints
		{
			get
			{
				List<CurvySplineSegment> points = new List<CurvySplineSegment>();
				for (int i = 0; i < transform.childCount; i++)
				{
					CurvySplineSegment cp = transform.GetChild(i).GetComponent<CurvySplineSegment>();
					if (cp != null) points.Add(cp);
				}
				return points;
			}
		}

		public int ControlPointCount
		{
			get { return ControlPoints.Count; }
		}

		public static CurvySpline Create()
		{
			return new GameObject("Curvy Spline").AddComponent<CurvySpline>();
		}

		public CurvySplineSegment Add()
		{
			List<CurvySplineSegment> points = ControlPoints;
			return Add(points.Count > 0 ? points[points.Count - 1] : null, true);
		}

		// The new control point goes right after insertAfter (at the end when null), placed halfway to
		// the point that followed it (on insertAfter when none did).
		public CurvySplineSegment Add(CurvySplineSegment insertAfter, bool refresh)
		{
			CurvySplineSegment next = insertAfter != null ? insertAfter.NextControlPoint : null;
			GameObject go = new GameObject("CP");
			go.transform.SetParent(transform);
			go.transform.position = insertAfter == null ? transform.position : next == null ? insertAfter.Position : (insertAfter.Position + next.Position) * 0.5f;
			if (insertAfter != null) go.transform.SetSiblingIndex(insertAfter.transform.GetSiblingIndex() + 1);
			return go.AddComponent<CurvySplineSegment>();
		}

		public void Delete(CurvySplineSegment controlPoint)
		{
			DestroyImmediate(controlPoint.gameObject);
		}

		// The curve is computed from the control points on every call, so there is no cache to rebuild.
		public void Refresh()
		{
		}

		public void RefreshImmediately(bool refreshLength, bool refreshOrientation, bool skipIfInitialized)
		{
		}

		public float SegmentToTF(CurvySplineSegment segment)
		{
			List<Vector3> pts = Points();
			float length = Length(pts), d = 0;
			int index = ControlPoints.IndexOf(segment);
			for (int i = 0; i < index; i++) d += Vector3.Distance(pts[i], pts[i + 1]);
			return length > 0 ? d / length : 0;
		}

		public float DistanceToTF(float distance)
		{
			float length = Length(Points());
			if (distance >= length) return 1;
			return distance <= 0 ? 0 : distance / length;
		}

		// Local direction of the piece at tf (at a control point, the piece leaving it; at the end, the last one).
		public Vector3 GetTangent(float tf)
		{
			List<Vector3> pts = Points();
			int i;
			float f;
			Locate(pts, tf, out i, out f);
			return i < 0 ? Vector3.zero : (pts[i + 1] - pts[i]).normalized;
		}

		// Local point on the curve at tf. Curvy extrudes it by radius around the curve at angle;
		// the callers pass 0 for both, and the plain stand-in returns the curve point.
		public Vector3 GetExtrusionPoint(float tf, float radius, float angle)
		{
			List<Vector3> pts = Points();
			int i;
			float f;
			Locate(pts, tf, out i, out f);
			if (i < 0) return pts.Count > 0 ? pts[0] : Vector3.zero;
			return pts[i] + (pts[i + 1] - pts[i]) * f;
		}

		public Vector3 ToWorldPosition(Vector3 localPosition)
		{
			return transform.TransformPoint(localPosition);
		}

		// Local positions of the control points, the first repeated at the end when closed.
		List<Vector3> Points()
		{
			List<Vector3> pts = new List<Vector3>();
			foreach (CurvySplineSegment cp in ControlPoints) pts.Add(cp.transform.localPosition);
			if (Closed && pts.Count > 1) pts.Add(pts[0]);
			return pts;
		}

		static float Length(List<Vector3> pts)
		{
			float length = 0;
			for (int i = 0; i + 1 < pts.Count; i++) length += Vector3.Distance(pts[i], pts[i + 1]);
			return length;
		}

		// The non-empty piece i (from pts[i] to pts[i + 1]) holding tf and the fraction f along it; i = -1 if none.
		static void Locate(List<Vector3> pts, float tf, out int i, out float f)
		{
			float d = Mathf.Clamp(tf, 0, 1) * Length(pts);
			i = -1;
			f = 0;
			for (int k = 0; k + 1 < pts.Count; k++)
			{
				float piece = Vector3.Distance(pts[k], pts[k + 1]);
				if (piece <= 0) continue;
				i = k;
				f = Mathf.Clamp(d / piece, 0, 1);
				if (d < piece) return;
				d -= piece;
			}
		}
	}
}
