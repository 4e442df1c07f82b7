using System;

namespace RootMotion {
	/// <summary>
	/// An enum for specifying an axis.
	/// </summary>
	[Serializable] public enum Axis {
		/// <summary>
		/// These members serialize as their numbers X=0, Y=1, Z=2, so keep this order.
		/// </summary>
		X, // X axis
		Y, // Y axis
		Z // Z axis
	}
}
