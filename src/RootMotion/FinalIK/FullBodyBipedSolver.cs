using System;

namespace RootMotion.FinalIK {

	#region Solver Enums

	/// <summary>
	/// FBBIK chains
	/// </summary>
	[Serializable] public enum FullBodyBipedChain {
		/// <summary>
		/// Serialized fields store these numbers, so reordering the chains would remap saved
		/// settings.
		/// </summary>
		LeftArm, // Left arm IK chain
		RightArm, // Right arm IK chain
		LeftLeg, // Left leg IK chain
		RightLeg // Right leg IK chain
	}

	/// <summary>
	/// FBBIK effectors
	/// </summary>
	[Serializable] public enum FullBodyBipedEffector {
		/// <summary>
		/// Body is 0 and RightFoot is 8, so keep this order for serialized effector references.
		/// </summary>
		Body, // Hips / body effector
		LeftShoulder, // Left shoulder position / neck horizontal rotation effector
		RightShoulder, // Right shoulder position
		LeftThigh, // Left thigh position
		RightThigh, // Right thigh position
		LeftHand, // Left hand
		RightHand, // Right hand
		LeftFoot, // Left foot
		RightFoot // Right foot
	}

	#endregion Solver Enums
}
