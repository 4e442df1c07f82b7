/*
 * Drives a rigidbody helicopter through the Land, Fly, Destroying and Destroy states, advanced in
 * FixedUpdate. On land, holding the left stick up ramps powerValue to 1, which starts flight:
 * gravity goes off, the colliders under "Up" turn on and the body starts a looping bob tween. In
 * flight, the axes read by InputContro become forces, yaw torque and visual tilt, with speed
 * capped at maxSpeed and height at maxHeight. A downward raycast allows landing, and powered hits
 * on the upper colliders cost hp. At zero hp, StartDestory spins the helicopter down and
 * SetDestory swaps it for an explosion and debris.
 */
using DG.Tweening;
using UnityEngine;
using System;
using CnControls;
public class Helicopter : MonoBehaviour {
    public bool isCanUse;
    public int hp = 3;
    public float maxHeight = 80;
    /// <summary>
    /// Rate per second at which powerValue moves; at 0.1 a full climb from 0 to 1 takes 10 seconds.
    /// </summary>
    public float powerSpeed = 0.1f;
    /// <summary>
    /// Kept in the range 0 to 1. Reaching exactly 1 on land switches to flight, and any non-zero
    /// value lets hits cost hp.
    /// </summary>
    public float powerValue;
    public float changeToFlyStateTime = 1f;
    public float force = 1000f;
    public float upAcceleration = 200;
    public float sideAcceleration = 200f;
    public float forwardAcceleration = 200;

    public float maxSpeed = 10;
    /// <summary>
    /// Gain for the self-righting torque; entering Destroying overwrites it with 1.
    /// </summary>
    public float stableValue = 0.0001f;
    public float landDetectDistance = 1f;

    /// <summary>
    /// When true, the right stick's horizontal axis yaws instead of strafing.
    /// </summary>
    public bool isEasyMode;
    public Rigidbody rigibody;
    public Transform body;
    /// <summary>
    /// Visual tilt kept across steps, eased toward the stick targets and written to the body's
    /// local rotation.
    /// </summary>
    public Vector3 bodyAngle = Vector3.zero;

    public HelicoperState state;

    public GameObject hitEffect;
    public GameObject fireEffct;
    public GameObject expoEffct;
    public GameObject[] breakBodys;

    public HoolLimit hoolLimit;

    public delegate void HelicopterEvent();

    /// <summary>
    /// Child "Up": its colliders are enabled only in flight, and only contacts on it cost hp.
    /// </summary>
    Transform uper;
    Transform center;
    /// <summary>
    /// Grace time in seconds while tilted on land; it starts at 0, so a tilt before the first
    /// flight destroys at once.
    /// </summary>
    float landTime;
    public HelicopterEvent OnHit;
    public HelicopterEvent OnDestroy;
    public HelicopterEvent OnLand;
    public HelicopterEvent OnFly;
    public LayerMask groundLayer;
    public enum HelicoperState
    {
        Land,
        Fly,
        Destroying,
        Destroy
    }

    void Start()
    {
        // Both children "Center" and "Up" must exist under body, or the .transform access throws.
        center = body.FindChild("Center").transform;
        uper = body.FindChild("Up").transform;
        rigibody = GetComponent<Rigidbody>();
        // The state set before this call decides whether the helicopter starts airborne or landed.
        Invoke("SetState", 0.2f);
    }

    public void SetState()
    {
        // Any other state, including Destroying, goes through SetLand.
        if (state == HelicoperState.Fly)
        {
            powerValue = 1f;
            state = HelicoperState.Fly;
            rigibody.useGravity = false;
       
            // Bobs the body's local y to 1 and back, each way over 1 second, until DOKill stops
            // it.
            body.DOLocalMoveY(1f, 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            OpenColliders();
        }
        else
        {
            SetLand();
            CloseColliders();
        }
    }

    public void CloseColliders()
    {
        Collider[] coliders = uper.GetComponentsInChildren<Collider>();
        for (int i = 0; i < coliders.Length; ++i)
        {
            coliders[i].enabled = false;
        }
    }

    void OpenColliders()
    {
        Collider[] coliders = uper.GetComponentsInChildren<Collider>();
        for (int i = 0; i < coliders.Length; ++i)
        {
            coliders[i].enabled = true;
        }
    }

    void LateUpdate()
    {
    }

    public void SetLand()
    {
        // Stops the bob tween, leaving the body at its current offset.
        body.DOKill();
        state = HelicoperState.Land;
        CloseColliders();
        if (OnLand != null)
            OnLand();
        rigibody.useGravity = true;
    }

    void LandDetect()
    {
        RaycastHit hit;
        // Landing needs the helicopter flying, ground within landDetectDistance and the left stick
        // pulled down.
        if (PhysicsCast.Raycast(transform.position, Vector3.down, out hit, landDetectDistance, groundLayer, PhysicsCast.ColliderType.OnlyCollider))
        {
            Debug.DrawLine(transform.position, transform.position + Vector3.down * landDetectDistance, Color.red);
            if (state == HelicoperState.Fly && CnInputManager.GetAxis("LeftVertical") < 0)
            {
                body.DOKill();
                state = HelicoperState.Land;
                CloseColliders();
                if (OnLand != null)
                    OnLand();
                rigibody.useGravity = true;
            }
        }
        else
        {
            Debug.DrawLine(transform.position, transform.position + Vector3.down * landDetectDistance, Color.green);
        }
    }

    void HeightLimit()
    {
        if (transform.position.y > maxHeight)
        {
            // Zeroes vertical speed so the clamp holds; at maxHeight 80, a position of y 82 is set
            // back to 80.
            rigibody.velocity = new Vector3(rigibody.velocity.x, 0, rigibody.velocity.z);
            transform.position = new Vector3(transform.position.x, maxHeight, transform.position.z);
        }
    }

    void FlyStale()
    {
        // Euler angles lie in 0..360, so temp lies in -180..180; for example z 190 gives 10 and z
        // 10 gives -170. Torque proportional to temp is added outside the ±5 band.
        Vector3 temp = transform.eulerAngles - Vector3.one * 180;
        if (temp.z > 5)
        {
            rigibody.AddTorque(transform.forward * temp.z * stableValue, ForceMode.VelocityChange);
        }
        if (temp.z < -5)
        {
            rigibody.AddTorque(transform.forward * temp.z * stableValue, ForceMode.VelocityChange);
        }
        if (temp.x > 5)
        {
            rigibody.AddTorque(transform.right * temp.x * stableValue, ForceMode.VelocityChange);
        }
        if (temp.x < -5)
        {
            rigibody.AddTorque(transform.right * temp.x * stableValue, ForceMode.VelocityChange);
        }
    }

    void FixedUpdate()
    {
        // When not usable, power decays only on land, the righting torque still runs, and the
        // return skips landing detection and the height clamp.
        if (!isCanUse)
        {
            if (state == HelicoperState.Land)
                powerValue = Mathf.MoveTowards(powerValue, 0, powerSpeed * Time.deltaTime);

            FlyStale();
            return;
        }

        if (state == HelicoperState.Land)
        {
   
            if (CnInputManager.GetAxis("LeftVertical") > 0)
            {
                powerValue = Mathf.MoveTowards(powerValue, 1, powerSpeed * Time.deltaTime);
                // The exact comparison works because MoveTowards returns the target itself once
                // within one step.
                if (powerValue == 1)
                {
                    state = HelicoperState.Fly;
                    rigibody.useGravity = false;
                    OpenColliders();
                    if (OnFly != null)
                        OnFly();
                    body.DOLocalMoveY(1f, 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
                }
            }
            else
            {
                powerValue = Mathf.MoveTowards(powerValue, 0, powerSpeed * Time.deltaTime);
            }

            // True when roll z is between 30 and 330 degrees. For example, z 45 gives |45−180| =
            // 135 < 150, which counts down landTime; z 10 gives 170, which does not.
            if (System.Math.Abs(transform.eulerAngles.z-180) < 150)
			{
				landTime -= Time.deltaTime;
				if(landTime <0)
				{
					// Sets Destroy directly, so this Land branch does not run again.
					SetDestory();
				}
			}
        }
        if (state == HelicoperState.Fly)
        {
            // Keeps the tilt grace at 3 seconds for the next landing.
            landTime = 3;
            InputContro();
            if (transform.position.y <= maxHeight)
            {
                // Lift comes from the left stick's vertical axis and is applied only at or below
                // maxHeight.
                rigibody.AddForce(transform.up * upAcceleration * LeftVertical, ForceMode.Acceleration);
            }
            // Targets are −30° roll × Horizontal and 30° pitch × Vertical; with Horizontal 1, roll
            // eases toward −30 at rate 2×dt. This tilt is visual only.
            bodyAngle.z = Mathf.Lerp(bodyAngle.z, -30 * Horizontal, 2 * Time.deltaTime);
            bodyAngle.x = Mathf.Lerp(bodyAngle.x, 30 * Vertical, 1 * Time.deltaTime);
            body.localEulerAngles = bodyAngle;

            rigibody.AddForce(transform.forward * Vertical * forwardAcceleration, ForceMode.Acceleration);
            if (!isEasyMode)
            {
                rigibody.AddForce(transform.right * Horizontal * sideAcceleration, ForceMode.Acceleration);
                // In normal mode the right stick strafes and the left stick's horizontal axis
                // yaws.
                rigibody.AddTorque(new Vector3(0, CnInputManager.GetAxis("LeftHorizontal") * 1f, 0), ForceMode.Acceleration);
            }
            else
            {
                
                rigibody.AddTorque(new Vector3(0, Horizontal * 1f, 0), ForceMode.Acceleration);
            }
            FlyStale();
            // Caps total speed, vertical included.
            if (rigibody.velocity.magnitude > maxSpeed)
            {
                rigibody.velocity = rigibody.velocity.normalized * maxSpeed;
            }
        }

        if (state == HelicoperState.Destroying)
        {

            // Power eases toward 0.6 at 0.8 per second during the spin-down.
            powerValue = Mathf.MoveTowards(powerValue, 0.6f, 0.8f * Time.deltaTime);

            body.transform.Rotate(0, 250 * Time.deltaTime, 0);
            rigibody.useGravity = true;
            rigibody.AddTorque(new Vector3(3, 0, 1), ForceMode.Acceleration);
            Vector3 temp = transform.eulerAngles - Vector3.one * 180;
            stableValue = 1;
            // The torque here has a fixed size and takes only the sign of each shifted angle.
            if (temp.z > 0)
            {
                rigibody.AddTorque(transform.forward * stableValue, ForceMode.Acceleration);
            }
            if (temp.z < 0)
            {
                rigibody.AddTorque(-transform.forward * stableValue, ForceMode.Acceleration);
            }
            if (temp.x > 0)
            {
                rigibody.AddTorque(transform.right * stableValue, ForceMode.Acceleration);
            }
            if (temp.x < 0)
            {
                rigibody.AddTorque(-transform.right * stableValue, ForceMode.Acceleration);
            }
        }
        // These run in every state whenever isCanUse is true.
        LandDetect();
        HeightLimit();
    }
    float Vertical;
    float Horizontal;
    float LeftVertical;
    /// <summary>
    /// Called only in Fly, so the axes keep their last values in the other states.
    /// </summary>
    public void InputContro()
    {
        Horizontal = CnInputManager.GetAxis("Horizontal");
        Vertical = CnInputManager.GetAxis("Vertical");
        LeftVertical = CnInputManager.GetAxis("LeftVertical");
    }

    public void StartDestory()
    {
        state = HelicoperState.Destroying;
        var newFire = Instantiate(fireEffct, center.position, center.rotation);
        // Parented to center so the fire follows the wreck.
        newFire.transform.parent = center;
        // The final destruction comes 2 seconds later.
        Invoke("SetDestory", 2);
    }

    void SetDestory()
    {
        state = HelicoperState.Destroy;
        // Zero scale hides the model, and center's position stays usable for the explosion.
        transform.localScale = Vector3.zero;
        Instantiate(expoEffct, center.position, center.rotation);
        if (OnDestroy != null)
            OnDestroy();
        for (int i = 0; i < breakBodys.Length; ++i)
        {
            // Clones each template at its own world pose. Each clone gets a heavy rigidbody and a
            // convex mesh collider, which Unity requires on a non-kinematic body.
            GameObject tempPart = Instantiate(breakBodys[i], breakBodys[i].transform.position, breakBodys[i].transform.rotation);
            tempPart.AddComponent<Rigidbody>();
            tempPart.GetComponent<Rigidbody>().mass = 2000;
            tempPart.AddComponent<MeshCollider>().convex = true;
        }
        gameObject.SetActive(false);
    }

    void OnCollisionEnter(Collision collision)
    {
       

        // AirWall contacts skip both damage and the hp check.
        if (collision.gameObject.tag == "AirWall")
        {
            return;
        }
            
        // Only the first contact is checked. Hits cost hp only with power above zero, and
        // OnHit fires per hit.
        if (collision.contacts[0].thisCollider.transform.IsChildOf(uper) && powerValue != 0)
        {
            Instantiate(hitEffect, collision.contacts[0].point, Quaternion.Euler(Vector3.zero));
            if (OnHit != null)
                OnHit();
            hp -= 1;
        }
        
        // Checked on every other collision, so hp can go below zero, but destruction starts only
        // from Fly or Land.
        if (hp <= 0 )
        {
            if (state == HelicoperState.Fly||state==HelicoperState.Land)
            {
                StartDestory();
            }

        }

    }

    /// <summary>
    /// Runnable from the inspector context menu; it leaves colliders and the bob tween unchanged.
    /// </summary>
    [ContextMenu("SetFly")]
    public void SetFly()
    {
        state = HelicoperState.Fly;
        powerValue = 1;
        rigibody.useGravity = false;
    }
}
