// Stand-in of the Spline path plug-in: moves a point at a given speed along a smooth curve through a list of points.
using System.Collections.Generic;
using UnityEngine;

public static class Spline
{
	// The first and last points steer the curve's ends; it runs from path[1] to path[Count - 2].
	// pathPosition goes from 0 to 1 along it; rotation turns to face the way of travel.
	public static Vector3 MoveOnPath(IList<Vector3> path, Vector3 currentPosition, ref float pathPosition, ref Quaternion rotation, float speed, float smoothnessFactor, EasingType ease, bool easeIn, bool easeOut)
	{
		float length = Length(path, Mathf.Max(2, (int)smoothnessFactor));
		pathPosition = length > 0f ? Mathf.Clamp01(pathPosition + speed * Time.deltaTime / length) : 1f;
		Vector3 pos = Point(path, Ease(pathPosition, easeIn, easeOut));
		Vector3 dir = pos - currentPosition;
		if (dir.sqrMagnitude > 0.000001f) rotation = Quaternion.LookRotation(dir);
		return pos;
	}

	// Cubic easing at the start and/or the end.
	static float Ease(float t, bool easeIn, bool easeOut)
	{
		if (easeIn && easeOut) return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
		if (easeIn) return t * t * t;
		if (easeOut) return 1f - (1f - t) * (1f - t) * (1f - t);
		return t;
	}

	static float Length(IList<Vector3> path, int samples)
	{
		float length = 0f;
		Vector3 last = Point(path, 0f);
		for (int i = 1; i <= samples; i++)
		{
			Vector3 p = Point(path, (float)i / samples);
			length += (p - last).magnitude;
			last = p;
		}
		return length;
	}

	// Catmull-Rom curve through path[1] .. path[Count - 2].
	static Vector3 Point(IList<Vector3> path, float t)
	{
		int segments = path.Count - 3;
		if (segments < 1) return path[0] + (path[path.Count - 1] - path[0]) * t;
		float scaled = Mathf.Clamp01(t) * segments;
		int i = Mathf.Min(segments - 1, (int)scaled);
		float u = scaled - i;
		Vector3 p0 = path[i];
		Vector3 p1 = path[i + 1];
		Vector3 p2 = path[i + 2];
		Vector3 p3 = path[i + 3];
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
	}
}
