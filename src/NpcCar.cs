/*
 * Drives an NPC car along Curvy spline control points without physics. Each frame in the run state
 * it steers toward target, snaps to the ground, and moves forward. When it gets close it advances
 * to the next control point, or at a spline's last point to a random successor from
 * TrafficPointInfo. A forward ray brakes it for barriers. A collision with a rigidbody pauses it
 * for hitSleepTime, and leaving the "CarMainTrigger" destroys it.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

public class NpcCar : MonoBehaviour
{
    public enum NpcCarState
    {
        run, hit, pause
    }

    public CurvySplineSegment target;
    public Transform ray;
    public LayerMask groundLayer;
    public LayerMask barrierLayer;
    public NpcCarState state;

    public float rayDistance = .5f;
    public float speed = 5;

    public float nowSpeed;
    public float hitSleepTime = 5;

    public Transform[] wheels;
    Vector3 point1;
    Vector3 point2;

    void Start()
    {
        nowSpeed = speed;
    }

    void Update()
    {
        if (state == NpcCarState.run)
        {
            Run();
        }
    }

    bool DetectBarrier()
    {
        // Casts rayDistance units from the ray transform, only against barrierLayer.
        if (Physics.Raycast(ray.position, ray.forward, rayDistance, barrierLayer))
        {
            return true;
        }
        return false;
    }

    void Pause()
    {

    }

    void Run()
    {
        // The rigidbody is put to sleep every frame, so its simulation does not fight the direct
        // transform movement below.
        GetComponent<Rigidbody>().Sleep();

        // Turns gradually toward the target; a factor of 2×deltaTime closes roughly 3% of the gap
        // per frame at 60 fps.
        transform.forward = Vector3.Lerp(transform.forward, (target.transform.position - transform.position).normalized, 2 * Time.deltaTime);

        RaycastHit hit;
        // Casts from 10 units above down through 20 units, so the ground is found up to 10 units
        // below the car.
        if (Physics.Raycast((transform.position + transform.up * 10), -transform.up, out hit, 20, groundLayer))
        {
            float rotY = transform.eulerAngles.y;
            Quaternion startQuaternion = transform.rotation;
            // Aligning up with the surface normal resets the heading, and the Rotate call
            // reapplies the saved yaw. The resulting rotation is stored, the original is restored,
            // and it is then blended in at 5×deltaTime so slope changes are smoothed.
            transform.up = hit.normal;
            transform.position = hit.point;
            transform.Rotate(0, rotY, 0);
            Quaternion endQuaternion = transform.rotation;
            transform.rotation = startQuaternion;
            transform.rotation = Quaternion.Lerp(transform.rotation, endQuaternion, 5 * Time.deltaTime);
        }

        transform.Translate(0, 0, nowSpeed * Time.deltaTime);

        if (DetectReachTarget())
        {
            // The last control point of a spline has no next point, so a TrafficPointInfo on it
            // supplies a branch.
            if (target.IsLastControlPoint)
            {
                target = target.GetComponent<TrafficPointInfo>().GetNextTarget();
            }
            else
            {
                target = target.NextControlPoint;
            }
        }

        if (DetectBarrier())
        {
            // Braking at 30 units/s² stops a car from speed 5 in about 0.17 s, while recovery at 3
            // units/s² takes about 1.7 s.
            nowSpeed = Mathf.MoveTowards(nowSpeed, 0, 30 * Time.deltaTime);
        }
        else
        {
            nowSpeed = Mathf.MoveTowards(nowSpeed, speed, 3 * Time.deltaTime);
        }

        for (int i = 0; i < wheels.Length; i++)
        {
            // Wheel spin in degrees is proportional to distance travelled, at 100 degrees per
            // unit.
            wheels[i].transform.Rotate(nowSpeed * Time.deltaTime * 100, 0, 0);
        }
    }

    bool DetectReachTarget()
    {
        point1 = transform.position;
        point2 = target.transform.position;
        point1.y = 0;
        point2.y = 0;

        // Counts as reached within 6 units horizontally, so height differences on slopes do not
        // block the switch.
        if (Vector3.Distance(point1, point2) < 6)
        {
            return true;
        }
        return false;
    }

    void Hit()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        // Only reacts while running, so repeated contacts during the hit pause do not stack
        // further Invoke calls.
        if (state == NpcCarState.run && collision.rigidbody != null)
        {
            nowSpeed = 0;
            state = NpcCarState.hit;
            Invoke("ChangeToRun", hitSleepTime);
        }
    }

    void OnDrawGizmos()
    {
        if (ray != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(ray.position, ray.position + ray.forward * rayDistance);
        }
    }

    void ChangeToRun()
    {
        state = NpcCarState.run;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "CarMainTrigger")
        {
            Destroy(gameObject);
        }
    }
}
