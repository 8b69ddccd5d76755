// Stands in for SuperSplines (Spline, a path through nodes; the class is global, the SuperSplines namespace only imported).
// The path is piecewise linear through the host-set nodes (their world positions, in order); a parameter 0..1 runs along it by
// length. Orientation is the nodes' rotations, blended along each segment.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperSplines
{
	// A namespace reaches another assembly only with a type in it.
	internal static class NamespaceMarker
	{
	}
}

public class Spline : MonoBehaviour
{
	// Host: the spline's nodes, in order.
	public List<Transform> splineNodes = new List<Transform>();

	public float Length
	{
		get
		{
			float length = 0f;
			for (int i = 1; i < splineNodes.Count; i++) length += Distance(splineNodes[i - 1].position, splineNodes[i].position);
			return length;
		}
	}

	public Vector3 GetPositionOnSpline(float param)
	{
		int segment;
		float t;
		Locate(param, out segment, out t);
		if (segment < 0) return splineNodes.Count > 0 ? splineNodes[0].position : Vector3.zero;
		return Vector3.Lerp(splineNodes[segment].position, splineNodes[segment + 1].position, t);
	}

	public Quaternion GetOrientationOnSpline(float param)
	{
		int segment;
		float t;
		Locate(param, out segment, out t);
		if (segment < 0) return splineNodes.Count > 0 ? splineNodes[0].rotation : Quaternion.identity;
		Quaternion a = splineNodes[segment].rotation, b = splineNodes[segment + 1].rotation;
		if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return n > 0f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : a;
	}

	// The parameter in [start, end] of the path point closest to point (exact on the straight segments; the search settings are not needed).
	public float GetClosestPointParam(Vector3 point, int iterations, float start, float end, float step)
	{
		float total = Length;
		if (splineNodes.Count < 2 || total <= 0f) return start;
		float bestParam = start, bestDistance = float.MaxValue, along = 0f;
		for (int i = 1; i < splineNodes.Count; i++)
		{
			Vector3 a = splineNodes[i - 1].position, b = splineNodes[i].position;
			float length = Distance(a, b);
			float t = 0f;
			if (length > 0f)
			{
				t = ((point.x - a.x) * (b.x - a.x) + (point.y - a.y) * (b.y - a.y) + (point.z - a.z) * (b.z - a.z)) / (length * length);
				t = Mathf.Clamp(t, 0f, 1f);
			}
			float param = Mathf.Clamp((along + t * length) / total, start, end);
			float d = Distance(point, GetPositionOnSpline(param));
			if (d < bestDistance)
			{
				bestDistance = d;
				bestParam = param;
			}
			along += length;
		}
		return bestParam;
	}

	// The segment (index of its first node; -1 with fewer than two nodes) and the fraction along it for a parameter, clamped to 0..1.
	void Locate(float param, out int segment, out float t)
	{
		segment = -1;
		t = 0f;
		if (splineNodes.Count < 2) return;
		float total = Length;
		float target = Mathf.Clamp(param, 0f, 1f) * total;
		for (int i = 1; i < splineNodes.Count; i++)
		{
			float length = Distance(splineNodes[i - 1].position, splineNodes[i].position);
			if (target <= length || i == splineNodes.Count - 1)
			{
				segment = i - 1;
				t = length > 0f ? Mathf.Clamp(target / length, 0f, 1f) : 0f;
				return;
			}
			target -= length;
		}
	}

	static float Distance(Vector3 a, Vector3 b)
	{
		float dx = b.x - a.x, dy = b.y - a.y, dz = b.z - a.z;
		return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
	}
}
