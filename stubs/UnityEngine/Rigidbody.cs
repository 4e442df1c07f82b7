// Stand-in for UnityEngine.Rigidbody and its enums: a plain stand-in written from its callers.
// Physics.Step moves it (see Physics.cs); forces added between steps act at the next step.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		const float MaxAngularVelocity = 7f;	// rad/s, Unity's default limit

		Vector3 m_Velocity;
		Vector3 m_AngularVelocity;
		// Pending until the next step: accelerations (times dt) and direct velocity changes.
		Vector3 m_Acceleration, m_VelocityChange, m_AngularAcceleration, m_AngularVelocityChange;
		internal bool sleeping;

		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; sleeping = false; } }
		public Vector3 linearVelocity { get { return velocity; } set { velocity = value; } }
		// World space, radians per second.
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; sleeping = false; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			Add(force, mode, ref m_Acceleration, ref m_VelocityChange);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			Add(torque, mode, ref m_AngularAcceleration, ref m_AngularVelocityChange);
		}

		void Add(Vector3 value, ForceMode mode, ref Vector3 acceleration, ref Vector3 change)
		{
			if (isKinematic)
				return;
			sleeping = false;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				value = value / mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
				acceleration += value;
			else
				change += value;
		}

		// Stops the body until a velocity or force wakes it.
		public void Sleep()
		{
			m_Velocity = m_AngularVelocity = Vector3.zero;
			m_Acceleration = m_VelocityChange = m_AngularAcceleration = m_AngularVelocityChange = Vector3.zero;
			sleeping = true;
		}

		internal void Integrate(float dt, Vector3 gravity)
		{
			if (!isKinematic && !sleeping)
			{
				Vector3 v = m_Velocity + m_Acceleration * dt + m_VelocityChange;
				if (useGravity)
					v += gravity * dt;
				Vector3 w = m_AngularVelocity + m_AngularAcceleration * dt + m_AngularVelocityChange;
				m_Velocity = Freeze(v * (1f / (1f + drag * dt)), 1);
				// Rotation is frozen about the body's own axes.
				Quaternion rotation = transform.rotation;
				w = rotation * Freeze(Quaternion.Inverse(rotation) * (w * (1f / (1f + angularDrag * dt))), 4);
				m_AngularVelocity = w.magnitude > MaxAngularVelocity ? w.normalized * MaxAngularVelocity : w;
				transform.position += m_Velocity * dt;
				float angle = m_AngularVelocity.magnitude * dt * Mathf.Rad2Deg;
				if (angle > 0f)
					transform.rotation = Quaternion.AngleAxis(angle, m_AngularVelocity) * rotation;
			}
			m_Acceleration = m_VelocityChange = m_AngularAcceleration = m_AngularVelocityChange = Vector3.zero;
		}

		// Zeroes the axes frozen by constraints (shift 1: position bits, 4: rotation bits).
		Vector3 Freeze(Vector3 v, int shift)
		{
			int c = (int)constraints >> shift;
			if ((c & 1) != 0) v.x = 0f;
			if ((c & 2) != 0) v.y = 0f;
			if ((c & 4) != 0) v.z = 0f;
			return v;
		}
	}
}
