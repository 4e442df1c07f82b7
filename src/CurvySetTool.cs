/*
 * Creates sideways-offset copies of Curvy splines and edits spline control points in the scene,
 * through public methods and Inspector context menus. GetOneSide copies each control point of a
 * source spline into a newly created spline. Each point is shifted horizontally by offsetDistance,
 * perpendicular to the source tangent, and the new point order can then be reversed.
 * SetCuryposition drops control points onto colliders with downward raycasts. GetNextPoint links
 * last control points to nearby first control points through TrafficPointInfo, and CheckPointError
 * logs last points that lack that component.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

//自动给路面赋值curvy的工具
public class CurvySetTool : MonoBehaviour
{
    [Header("-----复制属性  ： ----")]
    public CurvySpline copiedCurvy;
    public List<CurvySpline> copiedListCurvy;
    [Header("2条线之间距离差")]
    public float offsetDistance;
    [HideInInspector]
    public CurvySpline newCurvy;

    /// <summary>
    /// Scratch vectors reused on every loop iteration of GetOneSide.
    /// </summary>
    private Vector3 addVector3 = new Vector3();
    private Vector3 tengentVector3 = new Vector3();


    [Header("-----设置到地面上----")]
    public CurvySpline curvyLists;
    public LayerMask layers;
    /// <summary>
    /// Maximum raycast length for SetCuryposition. upAdd lifts the ray origin above each point, and
    /// offsetToGround is the height kept above the hit point.
    /// </summary>
    public float distanceDetach;
    public float upAdd;
    public float offsetToGround;
    /// <summary>
    /// Chooses between grounding only curvyLists and grounding every spline in copiedListCurvy.
    /// </summary>
    public bool isCopyOneLine = true;
    /// <summary>
    /// When true, GetOneSide reverses the new spline's point order after building it.
    /// </summary>
    public bool isAutoUpdate = true;

    /// <summary>
    /// Builds one new spline for each list entry, using the default isLeft of true.
    /// </summary>
    public void GetAllLeftSide()
    {
        for (int i = 0; i < copiedListCurvy.Count; i++)
        {
            GetOneSide(copiedListCurvy[i]);
        }
    }
    public void GetAllRightSide()
    {
        for (int i = 0; i < copiedListCurvy.Count; i++)
        {
            GetOneSide(copiedListCurvy[i], false);
        }
    }

    /// <summary>
    /// A null argument falls back to copiedCurvy. If both are null, the method logs an error and
    /// builds nothing.
    /// </summary>
    public void GetOneSide(CurvySpline _copiedCurvySpline = null, bool isLeft = true)
    {
        //第1条线

        if (_copiedCurvySpline == null)
        {

            if (copiedCurvy == null)
            {
                Debug.LogError("缺少赋值---copiedCurvy");
                return;
            }
            _copiedCurvySpline = copiedCurvy;
        }

        // Must run before the loop so that newCurvy is the spline receiving the added points.
        CreateNewSpline();

        for (int i = 0; i < _copiedCurvySpline.ControlPointCount; i++)
        {

            // One point is appended per source point, so both splines end up with the same point
            // count.
            CurvySplineSegment _curvySplineSegment = newCurvy.Add();

            // Tangent sampled at the TF position of source control point i.
            tengentVector3 = _copiedCurvySpline.GetTangent(_copiedCurvySpline.SegmentToTF(_copiedCurvySpline.ControlPoints[i]));
            if (isLeft)
            {
                // Offsets along the horizontal perpendicular (-tz, tx), normalised by the
                // tangent's XZ length. Example: with tangent (0,0,1), offsetDistance 2 and point
                // (0,0,0), the left point is (-2,0,0) and the right point is (2,0,0). A tangent
                // with no horizontal part gives a zero divisor.
                addVector3.x = _copiedCurvySpline.ControlPoints[i].gameObject.transform.position.x - offsetDistance * tengentVector3.z / Mathf.Sqrt(tengentVector3.x * tengentVector3.x + tengentVector3.z * tengentVector3.z);

                // Height is copied unchanged, so the offset stays purely horizontal.
                addVector3.y = _copiedCurvySpline.ControlPoints[i].gameObject.transform.position.y;
                addVector3.z = _copiedCurvySpline.ControlPoints[i].gameObject.transform.position.z + offsetDistance * tengentVector3.x / Mathf.Sqrt(tengentVector3.x * tengentVector3.x + tengentVector3.z * tengentVector3.z);
            }
            else
            {
                // Mirror of the left case, with both signs flipped.
                addVector3.x = _copiedCurvySpline.ControlPoints[i].gameObject.transform.position.x + offsetDistance * tengentVector3.z / Mathf.Sqrt(tengentVector3.x * tengentVector3.x + tengentVector3.z * tengentVector3.z);

                addVector3.y = _copiedCurvySpline.ControlPoints[i].gameObject.transform.position.y;
                addVector3.z = _copiedCurvySpline.ControlPoints[i].gameObject.transform.position.z - offsetDistance * tengentVector3.x / Mathf.Sqrt(tengentVector3.x * tengentVector3.x + tengentVector3.z * tengentVector3.z);
            }



            _curvySplineSegment.transform.position = addVector3;

        }
        // Refresh runs once, after all points are positioned.
        newCurvy.Refresh();

        if (isAutoUpdate)
        {
            // Makes the new spline run from the copy of the source's last point back to the copy
            // of its first.
            ExchangePosition(newCurvy);
        }

    }

    public void CreateNewSpline()
    {
        //创建一条新曲线
        newCurvy = null;
        newCurvy = CurvySpline.Create();
        newCurvy.gameObject.transform.SetParent(copiedCurvy.transform.parent);
    }

    /// <summary>
    /// Reverses newCurvy's point positions in place by swapping point i with point count-1-i.
    /// Example: with 5 points, 0↔4 and 1↔3 are swapped and point 2 stays put.
    /// </summary>
    public void ExchangePosition(CurvySpline _curvySpline)
    {
        //前后点相对转换
        Vector3 temVector3;//缓存
        // Integer division leaves the middle point of an odd-length spline untouched.
        for (int i = 0; i < newCurvy.ControlPointCount / 2; i++)
        {
            temVector3 = newCurvy.ControlPoints[newCurvy.ControlPointCount - 1 - i].transform.position;
            newCurvy.ControlPoints[newCurvy.ControlPointCount - 1 - i].transform.position = newCurvy.ControlPoints[i].transform.position;
            newCurvy.ControlPoints[i].transform.position = temVector3;
        }
    }

    [ContextMenu("SetGroundPosition")]
    //将这条线设置到地面上方
    public void SetCuryposition()
    {


        RaycastHit hits;
        // Only y is ever set, so adding these vectors changes only height.
        Vector3 Minusy = new Vector3();
        Vector3 Plusy = new Vector3();
        //地面高度不一致----方法1
        if (isCopyOneLine == true)
        {
            for (int j = 0; j < curvyLists.ControlPointCount; j++)
            {
                Minusy.y = offsetToGround;
                Plusy.y = upAdd;
                // The ray starts upAdd above the point and is cast down up to distanceDetach,
                // against the chosen layers only. On a miss the point stays where it is. Example:
                // with the point at y 10, upAdd 5 and distanceDetach 20, the ray covers y 15 down
                // to y -5. A hit at y 3 with offsetToGround 0.5 sets y to 3.5.
                if (Physics.Raycast(curvyLists.ControlPoints[j].transform.position + Plusy, -Vector3.up, out hits, distanceDetach, layers))
                {
                    curvyLists.ControlPoints[j].gameObject.transform.position = hits.point + Minusy;
                }
            }
        }

        else
        {
            for (int i = 0; i < copiedListCurvy.Count; i++)
            {
                for (int j = 0; j < copiedListCurvy[i].ControlPointCount; j++)
                {
                    Minusy.y = offsetToGround;
                    Plusy.y = upAdd;
                    if (Physics.Raycast(copiedListCurvy[i].ControlPoints[j].transform.position + Plusy, -Vector3.up, out hits, distanceDetach, layers))
                    {
                        copiedListCurvy[i].ControlPoints[j].gameObject.transform.position = hits.point + Minusy;
                    }
                }
            }
        }
    }

    //处理和下一条线之间的连接
    [ContextMenu("getNextPoint")]
    public void GetNextPoint()
    {
        List<CurvySplineSegment> curvySplineSegmentsList = new List<CurvySplineSegment>();
        this.gameObject.GetComponentsInChildren(curvySplineSegmentsList);
        List<CurvySplineSegment> curvySplineSegmentsList_first = new List<CurvySplineSegment>();
        List<CurvySplineSegment> curvySplineSegmentsList_last = new List<CurvySplineSegment>();
        // The two checks are separate ifs, so one point can enter both lists.
        for (int i = 0; i < curvySplineSegmentsList.Count; i++)
        {
            if (curvySplineSegmentsList[i].IsLastControlPoint)
            {
                curvySplineSegmentsList_last.Add(curvySplineSegmentsList[i]);
            }
            if (curvySplineSegmentsList[i].IsFirstControlPoint)
            {
                curvySplineSegmentsList_first.Add(curvySplineSegmentsList[i]);
            }
        }
        for (int i = 0; i < curvySplineSegmentsList_last.Count; i++)
        {


            for (int j = 0; j < curvySplineSegmentsList_first.Count; j++)
            {
                // The distance must lie strictly between rangeMinDistance and rangeMaxDistance.
                // With the defaults of 1 and 5, a first point 3 units away is linked, while one
                // 0.5 units away is not.
                if (Vector3.Distance(curvySplineSegmentsList_last[i].transform.position, curvySplineSegmentsList_first[j].transform.position) < rangeMaxDistance && Vector3.Distance(curvySplineSegmentsList_last[i].transform.position, curvySplineSegmentsList_first[j].transform.position) > rangeMinDistance)
                {
                    // TrafficPointInfo is added on demand before its nextSegments list is appended
                    // to.
                    if (curvySplineSegmentsList_last[i].gameObject.GetComponent<TrafficPointInfo>() == null)
                    {
                        curvySplineSegmentsList_last[i].gameObject.AddComponent<TrafficPointInfo>();
                    }
                    curvySplineSegmentsList_last[i].gameObject.GetComponent<TrafficPointInfo>().nextSegments.Add(curvySplineSegmentsList_first[j].GetComponent<CurvySplineSegment>());
                }
            }
        }

    }
    /// <summary>
    /// Distance window used by GetNextPoint.
    /// </summary>
    public float rangeMaxDistance = 5;
    public float rangeMinDistance = 1;

    [ContextMenu("checkNoCrossPointInfo")]
    public void CheckPointError()
    {
        List<CurvySplineSegment> curvySplineSegmentsList_first = new List<CurvySplineSegment>();
        List<CurvySplineSegment> curvySplineSegmentsList_last = new List<CurvySplineSegment>();
        this.gameObject.GetComponentsInChildren(curvySplineSegmentsList_first);
        for (int i = 0; i < curvySplineSegmentsList_first.Count; i++)
        {
            if (curvySplineSegmentsList_first[i].IsLastControlPoint)
            {
                curvySplineSegmentsList_last.Add(curvySplineSegmentsList_first[i]);
            }
        }

        for (int i = 0; i < curvySplineSegmentsList_last.Count; i++)
        {
            // Logs the name of the parent of each last point that lacks TrafficPointInfo.
            if (curvySplineSegmentsList_last[i].GetComponent<TrafficPointInfo>() == null)
                Debug.LogError("No TrafficPointInfo : " + curvySplineSegmentsList_last[i].transform.parent.name);
        }

    }
}
