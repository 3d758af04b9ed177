/*
 * Samples a uniform Catmull-Rom spline into a point array: each span is evaluated at segs even
 * steps of t from 0, and the last input point is appended, so the curve passes through every input
 * point.
 */
using UnityEngine;

public static class Curver
{
	//Catmull-Rom through every point, segs pieces between two points; the ends repeat themselves as outer controls
	public static Vector3[] MakeCatmullCurve(Vector3[] points, int segs)
	{
		if (points.Length < 2 || segs < 1)
			return (Vector3[])points.Clone();
		
		int last = points.Length - 1;
		// Four points and segs 5 give 3 * 5 + 1 = 16 samples.
		Vector3[] curve = new Vector3[last * segs + 1];
		for (int i = 0; i < last; i++)
		{
			Vector3 p0 = points[Mathf.Max(i - 1, 0)];
			Vector3 p1 = points[i];
			Vector3 p2 = points[i + 1];
			Vector3 p3 = points[Mathf.Min(i + 2, last)];
			for (int s = 0; s < segs; s++)
			{
				float t = (float)s / segs;
				float t2 = t * t;
				float t3 = t2 * t;
				curve[i * segs + s] = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
			}
		}
		curve[last * segs] = points[last];
		return curve;
	}
}
