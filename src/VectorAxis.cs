using UnityEngine;

/// <summary>
/// Reads and writes one component of a Vector3 chosen by axis.
/// </summary>
public static class VectorAxis
{
	public enum Axis
	{
		X,
		Y,
		Z
	}

	public static float GetValue(Vector3 v, Axis axis)
	{
		if (axis == Axis.X) return v.x;
		if (axis == Axis.Y) return v.y;
		return v.z;
	}

	public static void SetValue(ref Vector3 v, Axis axis, float value)
	{
		if (axis == Axis.X) v.x = value;
		else if (axis == Axis.Y) v.y = value;
		else v.z = value;
	}

	public static void AdjustValue(ref Vector3 v, Axis axis, float delta)
	{
		SetValue(ref v, axis, GetValue(v, axis) + delta);
	}
}
