/*
 * Serializable group of Rigidbody settings whose inspector attributes keep each value in range.
 */
using System;
using UnityEngine;

namespace PrinoDex.QuickRopes {
	[Serializable] public struct RigidbodySettings {
		/// <summary>
		/// Min only clamps values edited in the inspector, keeping mass at least 0.001 and both
		/// drags non-negative.
		/// </summary>
		[Min(0.001f)] public float mass;
		[Min(0f)] public float drag;
		[Min(0f)] public float angularDrag;
		public bool useGravity;
		public bool isKinematic;
		public RigidbodyInterpolation interpolate;
		public CollisionDetectionMode collisionDetection;
		[SerializeField] public RigidbodyConstraints constraints;
		[Range(6, 100)] public int solverCount;
	}
}
