// Stand-in for UnityEngine.Physics: a plain stand-in written from its callers. Colliders are
// axis-aligned boxes (see Collider.cs). EngineLoop calls Step after FixedUpdate and Reset on reset.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Each step moves the rigidbodies, collects enabled colliders on active objects, and records
	/// solid contacts and trigger overlaps. Only then does it send the messages, so scripts react
	/// to a settled state. Raycasts test the same boxes. Trigger and contact sets persist between
	/// steps until Reset.
	/// </summary>
	public static class Physics
	{
		static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity { get; set; } = DefaultGravity;

		// Trigger pairs overlapping at the last step, with each side's rigidbody then.
		static Dictionary<(Collider, Collider), (Rigidbody, Rigidbody)> triggers =
			new Dictionary<(Collider, Collider), (Rigidbody, Rigidbody)>(new PairComparer(false));
		// Solid contacts at the last step: (a body's collider, the collider it touches).
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>(new PairComparer(true));

		internal static void Reset()
		{
			triggers.Clear();
			contacts.Clear();
			gravity = DefaultGravity;
		}

		internal static void Step(float dt)
		{
			// Paused (time scale 0): no physics step, as in Unity.
			if (dt <= 0f)
				return;
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				body.Integrate(dt, gravity);

			List<(Collider collider, Rigidbody body)> shapes = new List<(Collider, Rigidbody)>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 min, max;
				if (c.enabled && c.WorldBox(out min, out max))
					shapes.Add((c, c.attachedRigidbody));
			}

			// Solid contacts; a moving body is pushed out of solids that have no rigidbody.
			HashSet<(Collider, Collider)> nowContacts = new HashSet<(Collider, Collider)>(new PairComparer(true));
			List<(Rigidbody, Collision)> hits = new List<(Rigidbody, Collision)>();
			foreach (var s in shapes)
			{
				if (s.body == null || s.collider.isTrigger)
					continue;
				foreach (var o in shapes)
				{
					if (o.collider.isTrigger || ReferenceEquals(o.body, s.body))
						continue;
					bool moving = !s.body.isKinematic;
					if (!moving && (o.body == null || o.body.isKinematic))
						continue;
					Vector3 min, max, omin, omax;
					s.collider.WorldBox(out min, out max);
					o.collider.WorldBox(out omin, out omax);
					if (!Overlap(min, max, omin, omax))
						continue;
					if (nowContacts.Add((s.collider, o.collider)) && !contacts.Contains((s.collider, o.collider)))
					{
						Vector3 point = (Vector3.Max(min, omin) + Vector3.Min(max, omax)) * 0.5f;
						hits.Add((s.body, new Collision(s.collider, o.collider, point)));
					}
					// A moving body is pushed back only by colliders without a rigidbody. Two
					// colliders that both have rigidbodies overlap freely here, where Unity's
					// solver would separate them.
					if (o.body == null && moving && !s.body.sleeping)
						PushOut(s.body, min, max, omin, omax);
				}
			}
			contacts = nowContacts;

			// Trigger pairs: one side a trigger, at least one side with a rigidbody.
			var nowTriggers = new Dictionary<(Collider, Collider), (Rigidbody, Rigidbody)>(new PairComparer(false));
			foreach (var s in shapes)
			{
				if (s.body == null)
					continue;
				foreach (var o in shapes)
				{
					if (ReferenceEquals(o.collider, s.collider) || ReferenceEquals(o.body, s.body) || !(s.collider.isTrigger || o.collider.isTrigger))
						continue;
					if (nowTriggers.ContainsKey((s.collider, o.collider)))
						continue;
					Vector3 min, max, omin, omax;
					s.collider.WorldBox(out min, out max);
					o.collider.WorldBox(out omin, out omax);
					if (Overlap(min, max, omin, omax))
						nowTriggers.Add((s.collider, o.collider), (s.body, o.body));
				}
			}
			var lastTriggers = triggers;
			triggers = nowTriggers;

			// Messages, once the state is settled.
			foreach (var pair in lastTriggers)
			{
				if (!nowTriggers.ContainsKey(pair.Key))
					SendTrigger("OnTriggerExit", pair.Key, pair.Value);
			}
			foreach (var pair in nowTriggers)
				SendTrigger(lastTriggers.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter", pair.Key, pair.Value);
			// Only the object of the rigidbody side gets OnCollisionEnter, and OnCollisionStay and
			// OnCollisionExit are never sent. In Unity, both objects of a contact receive all
			// three.
			foreach (var hit in hits)
			{
				if (hit.Item1 != null)
					Send(hit.Item1.gameObject, "OnCollisionEnter", hit.Item2);
			}
		}

		static bool Overlap(Vector3 min, Vector3 max, Vector3 omin, Vector3 omax)
		{
			return min.x < omax.x && omin.x < max.x && min.y < omax.y && omin.y < max.y && min.z < omax.z && omin.z < max.z;
		}

		// Moves the body out along the shallowest axis and stops its velocity into the solid.
		static void PushOut(Rigidbody body, Vector3 min, Vector3 max, Vector3 omin, Vector3 omax)
		{
			Vector3 push = Vector3.zero;
			float depth = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float up = Axis(omax, i) - Axis(min, i);
				float down = Axis(max, i) - Axis(omin, i);
				if (up < depth) { depth = up; push = Unit(i); }
				if (down < depth) { depth = down; push = -Unit(i); }
			}
			body.transform.position += push * depth;
			float into = Vector3.Dot(body.velocity, push);
			if (into < 0f)
				body.velocity -= push * into;
		}

		// Each side hears of the other: on its collider's object and, if other, its rigidbody's.
		static void SendTrigger(string message, (Collider a, Collider b) pair, (Rigidbody a, Rigidbody b) bodies)
		{
			SendTrigger(message, pair.a, bodies.a, pair.b);
			SendTrigger(message, pair.b, bodies.b, pair.a);
		}

		static void SendTrigger(string message, Collider self, Rigidbody body, Collider other)
		{
			GameObject go = self != null ? self.gameObject : null;
			Send(go, message, other);
			if (body != null && !ReferenceEquals(body.gameObject, go))
				Send(body.gameObject, message, other);
		}

		static void Send(GameObject go, string message, object arg)
		{
			if (go != null && go.activeInHierarchy)
				go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return RaycastAll(origin, direction, maxDistance, layerMask).Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// Nearest first. A collider the ray starts inside is not hit, as in Unity.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f)
				return hits.ToArray();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 min, max;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.WorldBox(out min, out max))
					continue;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 normal = Vector3.zero;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = Axis(origin, i), d = Axis(dir, i), lo = Axis(min, i), hi = Axis(max, i);
					if (Math.Abs(d) < 1E-08f)
					{
						miss = o < lo || o > hi;
						continue;
					}
					float near = ((d > 0f ? lo : hi) - o) / d, far = ((d > 0f ? hi : lo) - o) / d;
					if (near > enter)
					{
						enter = near;
						normal = d > 0f ? -Unit(i) : Unit(i);
					}
					exit = Math.Min(exit, far);
				}
				if (!miss && enter >= 0f && enter <= exit && enter <= maxDistance)
					hits.Add(new RaycastHit(c, origin + dir * enter, normal, enter));
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		static Vector3 Unit(int i) { return i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward; }

		// Collider pairs by reference (destroyed colliders stay distinct); unordered for triggers.
		class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			readonly bool ordered;

			public PairComparer(bool ordered) { this.ordered = ordered; }

			public bool Equals((Collider, Collider) x, (Collider, Collider) y)
			{
				return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)
					|| !ordered && ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
			}

			public int GetHashCode((Collider, Collider) pair)
			{
				int a = RuntimeHelpers.GetHashCode(pair.Item1), b = RuntimeHelpers.GetHashCode(pair.Item2);
				return ordered ? a * 31 + b : a ^ b;
			}
		}
	}
}
