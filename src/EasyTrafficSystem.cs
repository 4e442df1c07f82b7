/*
 * Runs an ambient traffic system over Curvy road splines. An editor context-menu action lays out
 * spawn trigger points at fixed spacing along every child spline. At runtime, CreatCar takes one
 * of those points and may spawn a random NPC car there, aimed at the point's target segment. A
 * shared npcList caps the number of live cars. Start hides the road objects after 0.1 s and only
 * enables spawning after 1 s. It also records the user car's pose at 1 s.
 */
using FluffyUnderware.Curvy;
using System.Collections.Generic;
using UnityEngine;

public class EasyTrafficSystem : MonoBehaviour
{
    /// <summary>
    /// Filled from the child splines when CreatPoints runs; Start hides each entry's GameObject.
    /// </summary>
    public CurvySpline[] roads;
    public GameObject[] cars;

    /// <summary>
    /// Cars destroy themselves on leaving the main trigger, so this list can hold destroyed
    /// entries; CreatCar prunes them before it checks maxNpc.
    /// </summary>
    public List<NpcCar> npcList;

    public bool canUse;
    /// <summary>
    /// Spacing along each spline, in the spline's distance units, between consecutive spawn points.
    /// </summary>
    public float creatPointDistance = 10;
    public int maxNpc = 10;

    public Vector3 oldCarPosition = new Vector3(-535.71f, -14.11899f, 778.52f);
    public Vector3 oldCarAngle = new Vector3(0, 85.42484f, 0);

    void Start()
    {
        // The delays order startup: roads hide at 0.1 s, while spawning and the user car pose wait
        // until 1 s.
        Invoke("SetAllRoadNoActive", 0.1f);
        Invoke("SetCanUse", 1f);
        Invoke("IntOldPosition", 1);
    }

    public void IntOldPosition()
    {
        FreashPoint(CarParkGameRule.single.userCar.transform.position, CarParkGameRule.single.userCar.transform.eulerAngles);
    }

    void SetCanUse()
    {
        canUse = true;
    }

    void SetAllRoadNoActive()
    {
        for (int i = 0; i < roads.Length; i++)
        {
            roads[i].gameObject.SetActive(false);
        }
    }

    void ClearPoints()
    {
        // Removes earlier generated points so that re-running CreatPoints does not stack
        // duplicates; DestroyImmediate is used because this runs from the editor context menu.
        CreatCarTrigger[] points = transform.GetComponentsInChildren<CreatCarTrigger>();
        for (int i = 0; i < points.Length; i++)
        {
            DestroyImmediate(points[i].gameObject);
        }
    }

    [ContextMenu("CreatPoint")]
    void CreatPoints()
    {
        ClearPoints();
        roads = transform.GetComponentsInChildren<CurvySpline>();
        for (int i = 0; i < roads.Length; i++)
        {
            // Refresh is called first so that distance-to-TF conversion uses current spline data.
            roads[i].Refresh();
            float d = 0;
            float t = roads[i].DistanceToTF(d);
            // Steps in distance and stops once TF reaches 1; for example, a 35-unit spline with
            // spacing 10 gets points at distances 0, 10, 20 and 30.
            while (t < 1)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load("CarTriggerPoint"));
                go.name = "CarTriggerPoint";
                go.layer = (int)SRLayers.CarTriggerPoint;
                go.transform.parent = transform;
                go.GetComponent<CreatCarTrigger>().rootSystem = this;
                // The trigger receives its spline and TF here, so it can pick the segment that a
                // car spawned on it will head for.
                go.GetComponent<CreatCarTrigger>().GetTarget(roads[i], t);
                go.transform.position = roads[i].ToWorldPosition(roads[i].GetExtrusionPoint(t, 0, 0));
                go.transform.forward = roads[i].GetTangent(t);
                d += creatPointDistance;
                t = roads[i].DistanceToTF(d);
            }
        }
    }

    public void FreashPoint(Vector3 targetPosition, Vector3 targetAngle)
    {
        oldCarPosition = targetPosition;
        oldCarAngle = targetAngle;
    }

    public void CreatCar(CreatCarTrigger creatPoint)
    {
        if (!canUse) return;

        // Range(0, 100) yields 0–99, and only 31–99 pass, so about 69% of calls go on to attempt a
        // spawn.
        if (UnityEngine.Random.Range(0, 100) > 30)
        {
            for (int i = 0; i < npcList.Count; i++)
            {
                if (npcList[i] == null)
                {
                    // Destroyed cars compare equal to null in Unity; the index steps back so the
                    // element that shifts into this slot is still checked.
                    npcList.RemoveAt(i);
                    i--;
                }
            }
            if (npcList.Count < maxNpc)
            {
                // Picks a uniformly random prefab, since the integer Range excludes cars.Length.
                GameObject car = Instantiate(cars[UnityEngine.Random.Range(0, cars.Length)]);
                car.transform.position = creatPoint.transform.position;
                car.transform.forward = creatPoint.transform.forward;
                car.GetComponent<NpcCar>().target = creatPoint.target;
                npcList.Add(car.GetComponent<NpcCar>());
            }
        }
    }

    void Update()
    {

    }
}
