/*
 * Holds a route's points; Start appends getOutList in reverse to getOnList, so A, B, C become C,
 * B, A.
 */
using UnityEngine;
using System.Collections.Generic;

public class BusRoadInfo : MonoBehaviour {
    public List<Transform> list;
    public Transform[] ladderPoint;

    public List<Transform> getOutList;
    public List<Transform> getOnList;
    void Start () {
        for (int i = 0; i < getOutList.Count; i++)
        {
            getOnList.Add(getOutList[getOutList.Count - i - 1]);
        }
    }

}
