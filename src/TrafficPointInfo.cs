/*
 * Holds the possible successor segments at a spline junction, so NpcCar can pick a random one when
 * it reaches the end of a spline.
 */
using FluffyUnderware.Curvy;
using System.Collections.Generic;
using UnityEngine;

public class TrafficPointInfo : MonoBehaviour
{

    public List<CurvySplineSegment> nextSegments = new List<CurvySplineSegment>();

    public CurvySplineSegment GetNextTarget()
    {
        // The integer Range excludes Count, so each entry is equally likely; an empty list leaves
        // no valid index.
        return nextSegments[Random.Range(0, nextSegments.Count)];
    }

    void OnDrawGizmos()
    {
        // Draws half-transparent green lines from this point to each successor, to show the
        // junction links in the scene view.
        Gizmos.color = new Color(0, 1, 0, .5f);
        for (int i = 0; i < nextSegments.Count; i++)
        {
            if (nextSegments[i] != null)
            {
                Gizmos.DrawLine(transform.position, nextSegments[i].transform.position);
            }
        }
    }
}
