/*
 * Swings a transform's local rotation about one axis, or turns it round and round. Each frame the
 * target angle advances by autoRotationSpeed, is clamped and bounced inside limit, and the shown
 * angle eases toward it. A "ResetCamera" notification returns to the starting angle, and
 * ToggleCameraControl starts again from the current rotation before enabling.
 */
using UnityEngine;
using DG.Tweening;


public class AutoRotation : MonoBehaviour
{
	public VectorAxis.Axis axis = VectorAxis.Axis.Y;   //rotate axis

	public float speed = 0.5f;     //roatation speed
	public Vector3 angle = Vector3.zero;   //local angle
	public Vector2 limit = new Vector2(0, 360);   //angle limit in axis

    public float autoRotationSpeed = 3f;

    public bool resetRotationWithoutTween = true;

    private Vector3 nowAngle;

    private Vector3 oldAngle;

    private float scale = 0;

    public AutoRotation()
    {

    }

    void Start()
    {
        this.oldAngle = angle;
        this.nowAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");
    }

    void ResetCamera(NotificationCenter.Notification note)
    {
        // Strips whole turns from the shown y angle, so 725 becomes 5 and the ease back to the
        // start does not unwind two turns.
        this.nowAngle.y -= (int)(this.nowAngle.y / 360) * 360;
        this.angle = oldAngle;
        if (this.resetRotationWithoutTween)
        {
            this.nowAngle = this.angle;
        }
    }

	void Update()
	{
        VectorAxis.AdjustValue(ref angle, axis, autoRotationSpeed * Time.deltaTime);
        this.ClampAngle();
		nowAngle = Vector3.Lerp(nowAngle, angle,Time.deltaTime * 5);
        transform.localEulerAngles = nowAngle;

	}

    private void ClampAngle()
    {
        // A span of 360 or more sets no limit, so the angle is neither clamped nor bounced. With
        // limit (0, 90), a positive speed and the angle at 95, the speed flips sign and the angle
        // is set to 90.
        if ((limit.y - limit.x) < 360)
        {
            float nowValue = VectorAxis.GetValue(angle, axis);
            if ((autoRotationSpeed < 0 && nowValue < limit.x) || (autoRotationSpeed > 0 && nowValue > limit.y))
            {
                autoRotationSpeed *= -1;
            }
            nowValue = Mathf.Clamp(nowValue, limit.x, limit.y);
            VectorAxis.SetValue(ref angle, axis, nowValue);
        }
    }

    public void ToggleCameraControl(bool flag)
    {
        if (flag)
        {
            // Starts from the current world rotation so re-enabling does not jump; eulerAngles reads
            // 0..360, so the angle is first taken within half a turn of the limits' middle.
            this.angle = this.transform.eulerAngles;
            float value = VectorAxis.GetValue(angle, axis);
            // Example: limits (-60, 60), middle 0, eulerAngles 350 gives round(350 / 360) = 1, so
            // the angle becomes -10.
            VectorAxis.SetValue(ref angle, axis, value - Mathf.RoundToInt((value - (limit.x + limit.y) / 2) / 360) * 360);
            this.ClampAngle();
            this.nowAngle = this.angle;
        }
        this.enabled = flag;
    }
}
