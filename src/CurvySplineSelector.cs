/*
 * Collects CurvySpline components under root into childrenSpline from the context menu. The search
 * is depth-first, and a spline is kept only when its direct parent's name contains parentKeyStr.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

using System;
using System.Collections.Generic;

public class CurvySplineSelector : MonoBehaviour {

    public Transform root;

    public string parentKeyStr;

    public CurvyInterpolation interpolationType;

    public List<CurvySpline> childrenSpline = new List<CurvySpline>();

    public List<CurvySpline> cloneSplineList = new List<CurvySpline>();

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("SearchChildrenSpline")]
    public void SearchChildrenSpline()
    {
        // With no root the call returns and leaves the previous list as it was.
        if(this.root == null)
        {
            return;
        }
        this.childrenSpline.Clear();
        this.SearchChildrenSpline(this.root, ref childrenSpline);
    }

    /// <summary>
    /// Appends to resultList. An object that has a spline is not searched below, while one without
    /// a spline is descended into.
    /// </summary>
    public void SearchChildrenSpline(Transform target,ref List<CurvySpline> resultList)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform child = target.GetChild(i);
            CurvySpline spline = child.gameObject.GetComponent<CurvySpline>();
            if(spline != null)
            {
                // The test is on the parent's name, so a spline is skipped however its own object
                // is named.
                if(target.name.Contains(this.parentKeyStr))
                {
                    resultList.Add(spline);
                }
            }
            else
            {
                this.SearchChildrenSpline(child,ref resultList);
            }

            
        }
    }
   
}
