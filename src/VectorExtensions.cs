/*
 * Returns the vector with z replaced; the caller's struct is unchanged.
 */
using UnityEngine;

public static class VectorExtensions
{
	public static Vector3 setZ(this Vector3 v, float z)
	{
		v.z = z;
		return v;
	}
}
