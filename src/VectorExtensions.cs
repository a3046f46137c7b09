/*
 * Compares two points by straight-line distance, with the tolerance inclusive.
 */
using UnityEngine;

public static class VectorExtensions
{
	public static bool IsApproximately(this Vector3 a, Vector3 b, float tolerance)
	{
		return Vector3.Distance(a, b) <= tolerance;
	}
}
