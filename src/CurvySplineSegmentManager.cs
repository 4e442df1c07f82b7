/*
 * Thins or adds control points on the splines in results from the context menu. Reset fills
 * results with child splines, and null entries are skipped. DecreaseSegmentCount deletes interior
 * points that are close to their neighbour and lie almost on a straight line. IncreaseSegmentCount
 * inserts points into long gaps. Each pass refreshes the spline first so control point positions
 * are current.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

using System.Collections.Generic;
public class CurvySplineSegmentManager : MonoBehaviour {

    public float maxDistance = 0;

    /// <summary>
    /// This is measured in degrees, as the turn between incoming and outgoing direction at a point.
    /// </summary>
    public float maxAngleOffset = 1;

    public float minDistance = 10;

    public List<CurvySpline> results = new List<CurvySpline>();

    public void Reset()
    {
        this.results.Clear();
        this.results.AddRange(this.gameObject.GetComponentsInChildren<CurvySpline>());

    }

    [ContextMenu("DecreaseSegmentCount")]
    public void DecreaseSegmentCount()
    {
        for (int i = 0; i < this.results.Count; i++)
        {
            CurvySpline targetCurvySpline = this.results[i];
            if (targetCurvySpline != null)
            {
                this.CullSegment(ref targetCurvySpline);
            }
            
        }
    }

    public void CullSegment(ref CurvySpline targetCurvySpline)
    {
        float angleDiff = 0;
        float distance = 0;
        targetCurvySpline.RefreshImmediately(true, true, false);
        // Only interior points are tested, so the first and last are never deleted.
        for (int i = 1; i < targetCurvySpline.ControlPointCount - 1; i++)
        {
            // For points in a straight line the angle is 0.
            angleDiff = Vector3.Angle(targetCurvySpline.ControlPoints[i + 1].Position - targetCurvySpline.ControlPoints[i].Position, targetCurvySpline.ControlPoints[i].Position - targetCurvySpline.ControlPoints[i - 1].Position);
            if (angleDiff <= this.maxAngleOffset)
            {
                distance = Vector3.Distance(targetCurvySpline.ControlPoints[i].Position, targetCurvySpline.ControlPoints[i - 1].Position);
                // Example: points at x 0, 5 and 20 with minDistance 10. The angle at 5 is 0 and
                // its gap back is 5, so it is deleted. Stepping i back re-tests the index, which
                // now holds the next point.
                if(distance < this.minDistance)
                {
                    targetCurvySpline.Delete(targetCurvySpline.ControlPoints[i]);
                    i--;
                }
                else if(i == (targetCurvySpline.ControlPointCount - 2))
                {
                    distance = Vector3.Distance(targetCurvySpline.ControlPoints[i + 1].Position, targetCurvySpline.ControlPoints[i].Position);
                    if (distance < this.minDistance)
                    {
                        targetCurvySpline.Delete(targetCurvySpline.ControlPoints[i]);
                        i--;
                    }
                }
            }
        }


    }

    [ContextMenu("IncreaseSegmentCount")]
    public void IncreaseSegmentCount()
    {
        for (int i = 0; i < this.results.Count; i++)
        {
            CurvySpline targetCurvySpline = this.results[i];
            if (targetCurvySpline != null)
            {
                this.AddSegment(ref targetCurvySpline);
            }
        }
    }


    /// <summary>
    /// Inserts a point after any gap of at least 1.5 × maxDistance; a maxDistance of 0 sets no limit
    /// and inserts none.
    /// </summary>
    public void AddSegment(ref CurvySpline targetCurvySpline)
    {
        float distance = 0;
        targetCurvySpline.RefreshImmediately(true, true, false);
        for (int i = 0; i < targetCurvySpline.ControlPointCount - 1; i++)
        {
            distance = Vector3.Distance(targetCurvySpline.ControlPoints[i + 1].Position, targetCurvySpline.ControlPoints[i].Position);
            if (this.maxDistance > 0 && distance >= 1.5f * this.maxDistance)
            {
                // The new point sits at i + 1 and the old next point at i + 2, so the loop next
                // measures from it to the old next point and keeps splitting long gaps.
                CurvySplineSegment segment = targetCurvySpline.Add(targetCurvySpline.ControlPoints[i], true);

                // A gap between 1.5 and 2 times maxDistance gets a midpoint. For example,
                // maxDistance 10 and a gap of 17 give a point 8.5 from each end.
                if (distance < 2 * this.maxDistance)
                {
                    segment.Position = (targetCurvySpline.ControlPoints[i + 2].Position + targetCurvySpline.ControlPoints[i].Position) / 2;
                }
                else
                {
                    // Otherwise the point is placed maxDistance from point i, along the direction
                    // toward ControlPoints[i + 1], which after the insert is the new point itself.
                    segment.Position = targetCurvySpline.ControlPoints[i].Position + (targetCurvySpline.ControlPoints[i + 1].Position - targetCurvySpline.ControlPoints[i].Position).normalized * maxDistance;

                }
            }
        }

    }



}
