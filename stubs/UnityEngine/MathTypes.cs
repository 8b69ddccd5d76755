// Stands in for the Unity engine (UnityEngine): the math value types (Vector2/3, Quaternion, Color, Rect, Bounds, Ray, Plane, RaycastHit), Mathf, Random and GeometryUtility.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public float this[int index]
		{
			get
			{
				if (index == 0) return x;
				if (index == 1) return y;
				throw new IndexOutOfRangeException("Invalid Vector2 index!");
			}
			set
			{
				if (index == 0) x = value;
				else if (index == 1) y = value;
				else throw new IndexOutOfRangeException("Invalid Vector2 index!");
			}
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				if (m > 1E-05f) return new Vector3(x / m, y / m, z / m);
				return zero;
			}
		}

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		// Unity's SmoothDamp (critically damped spring, Game Programming Gems 4), with maxSpeed = infinity and Time.deltaTime.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float deltaTime = Time.deltaTime;
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x1 = omega * deltaTime;
			float exp = 1f / (1f + x1 + 0.48f * x1 * x1 + 0.235f * x1 * x1 * x1);
			Vector3 change = Sub(current, target);
			Vector3 originalTo = target;
			target = Sub(current, change);
			Vector3 temp = Mul(Add(currentVelocity, Mul(change, omega)), deltaTime);
			currentVelocity = Mul(Sub(currentVelocity, Mul(temp, omega)), exp);
			Vector3 output = Add(target, Mul(Add(change, temp), exp));
			if (Dot(Sub(originalTo, current), Sub(output, originalTo)) > 0f)
			{
				output = originalTo;
				currentVelocity = Mul(Sub(output, originalTo), 1f / Math.Max(deltaTime, 1E-06f));
			}
			return output;
		}

		internal static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		internal static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		internal static Vector3 Mul(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 InvScale(Vector3 a, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : a.x / s.x, s.y == 0f ? 0f : a.y / s.y, s.z == 0f ? 0f : a.z / s.z);
		}
		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		internal static Vector3 Abs(Vector3 a) { return new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z)); }
		internal float Get(int i) { return i == 0 ? x : (i == 1 ? y : z); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Unity's order: rotate about z, then x, then y (degrees).
		public static Quaternion Euler(float x, float y, float z)
		{
			float d = Mathf.Deg2Rad * 0.5f;
			double cx = Math.Cos(x * d), sx = Math.Sin(x * d);
			double cy = Math.Cos(y * d), sy = Math.Sin(y * d);
			double cz = Math.Cos(z * d), sz = Math.Sin(z * d);
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 a = fromDirection.normalized;
			Vector3 b = toDirection.normalized;
			float dot = Vector3.Dot(a, b);
			if (a.magnitude == 0f || b.magnitude == 0f) return identity;
			if (dot >= 0.999999f) return identity;
			if (dot <= -0.999999f)
			{
				Vector3 axis = Vector3.Cross(new Vector3(1f, 0f, 0f), a);
				if (axis.magnitude < 1E-06f) axis = Vector3.Cross(new Vector3(0f, 1f, 0f), a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + dot));
		}

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.magnitude == 0f) return identity;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		internal static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0f) return identity;
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if (r.magnitude == 0f) return FromToRotation(Vector3.forward, f);
			Vector3 u = Vector3.Cross(f, r);
			// rotation matrix columns r, u, f
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize(q);
		}

		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
			float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		// Unity normalises a rotation given to a Transform; a zero quaternion becomes identity.
		internal static Quaternion Normalize(Quaternion q)
		{
			double m = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
			if (m < 1E-06) return identity;
			return new Quaternion((float)(q.x / m), (float)(q.y / m), (float)(q.z / m), (float)(q.w / m));
		}

		// Euler angles in Unity's z, x, y order, each in [0, 360).
		internal Vector3 ToEuler()
		{
			Quaternion q = Normalize(this);
			double sinX = 2.0 * (q.w * q.x - q.y * q.z);
			double ex, ey, ez;
			if (Math.Abs(sinX) >= 0.99999)
			{
				ex = Math.Sign(sinX) * Math.PI / 2.0;
				double m20 = 2.0 * (q.x * q.z - q.w * q.y);
				double m00 = 1.0 - 2.0 * (q.y * q.y + q.z * q.z);
				ey = Math.Atan2(-m20, m00);
				ez = 0.0;
			}
			else
			{
				ex = Math.Asin(sinX);
				ey = Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
				ez = Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1.0 - 2.0 * (q.x * q.x + q.z * q.z));
			}
			return new Vector3(Wrap360(ex), Wrap360(ey), Wrap360(ez));
		}

		static float Wrap360(double rad)
		{
			double d = rad * 180.0 / Math.PI;
			d = d % 360.0;
			if (d < 0) d += 360.0;
			if (d >= 359.9999) d = 0.0;
			if (Math.Abs(d) < 1E-05) d = 0.0;
			return (float)d;
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; this.a = 1f; }

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		internal float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = Vector3.Mul(size, 0.5f);
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 extents { get { return m_Extents; } }
		public Vector3 size { get { return Vector3.Mul(m_Extents, 2f); } }
		public Vector3 min { get { return Vector3.Sub(m_Center, m_Extents); } }
		public Vector3 max { get { return Vector3.Add(m_Center, m_Extents); } }

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		internal bool Intersects(Bounds o)
		{
			Vector3 a0 = min, a1 = max, b0 = o.min, b1 = o.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}

		internal Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}

		// Slab test: distance along a normalised direction to the first face hit; false when missed or when the origin is inside.
		internal bool IntersectRay(Vector3 origin, Vector3 dir, out float distance)
		{
			distance = 0f;
			Vector3 lo = min, hi = max;
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				double o = origin.Get(i), d = dir.Get(i), l = lo.Get(i), h = hi.Get(i);
				if (Math.Abs(d) < 1E-12)
				{
					if (o < l || o > h) return false;
					continue;
				}
				double t1 = (l - o) / d, t2 = (h - o) / d;
				if (t1 > t2) { double t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0.0) return false;
			distance = (float)tmin;
			return true;
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", m_Center, m_Extents); }
	}

	public struct Ray
	{
		internal Vector3 origin;
		internal Vector3 direction;

		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct Plane
	{
		internal Vector3 normal;
		internal float distance;

		internal Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		/// <summary>
		/// This always returns the collider's transform. Unity returns the transform of the
		/// collider's attached Rigidbody when there is one, and falls back to the collider's own
		/// transform only when there is none.
		/// </summary>
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Vector3 point { get { return m_Point; } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		internal const float Deg2Rad = (float)(Math.PI / 180.0);
		internal const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }

		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Math.Abs(t - length);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public static class Random
	{
		/// <summary>
		/// Numbers come from System.Random, so a given seed produces a different sequence from the
		/// one Unity produces with the same seed.
		/// </summary>
		static System.Random rng = new System.Random();
		static int m_Seed;

		public static int seed
		{
			get { return m_Seed; }
			set { m_Seed = value; rng = new System.Random(value); }
		}

		/// <summary>
		/// NextDouble is always below 1, so value and the float Range reach their upper end only
		/// when the cast to float rounds up. Unity documents both as including 1 and max.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }

		// min and max inclusive
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		// max exclusive; returns min when max <= min
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return rng.Next(min, max);
		}
	}

	public static class GeometryUtility
	{
		// The six planes (left, right, bottom, top, near, far) of the camera's orthographic view box, normals pointing inward.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 pos = t.position;
			Vector3 right = t.TransformDirection(Vector3.right);
			Vector3 up = t.up;
			Vector3 fwd = t.forward;
			// The planes are always built from orthographicSize and aspect, even for a perspective
			// camera. Unity derives them from the camera's projection matrix, so for a perspective
			// camera Unity's side planes follow the field of view instead of this box.
			float halfH = camera.orthographicSize;
			float halfW = halfH * camera.aspect;
			return new Plane[] {
				new Plane(right, Vector3.Sub(pos, Vector3.Mul(right, halfW))),
				new Plane(Vector3.Mul(right, -1f), Vector3.Add(pos, Vector3.Mul(right, halfW))),
				new Plane(up, Vector3.Sub(pos, Vector3.Mul(up, halfH))),
				new Plane(Vector3.Mul(up, -1f), Vector3.Add(pos, Vector3.Mul(up, halfH))),
				new Plane(fwd, Vector3.Add(pos, Vector3.Mul(fwd, camera.nearClipPlane))),
				new Plane(Vector3.Mul(fwd, -1f), Vector3.Add(pos, Vector3.Mul(fwd, camera.farClipPlane)))
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 lo = bounds.min, hi = bounds.max;
			foreach (Plane p in planes)
			{
				Vector3 v = new Vector3(p.normal.x >= 0f ? hi.x : lo.x, p.normal.y >= 0f ? hi.y : lo.y, p.normal.z >= 0f ? hi.z : lo.z);
				if (Vector3.Dot(p.normal, v) + p.distance < 0f) return false;
			}
			return true;
		}
	}
}
