// Stands in for the Unity engine (UnityEngine): physics as world-space bounds. Colliders (Box, Sphere, Capsule, CharacterController),
// trigger enter/stay/exit, Raycast/RaycastAll/OverlapSphere, Rigidbody velocity and gravity, joints (data only). No solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	/// <summary>
	/// Only gameObject is offered here; Unity's Collision also carries contacts, relativeVelocity,
	/// the collider and the rigidbody.
	/// </summary>
	public class Collision
	{
		internal Collider m_Collider;

		public GameObject gameObject { get { return (object)m_Collider != null ? m_Collider.gameObject : null; } }
	}

	public class Collider : Component
	{
		static int s_NextId;
		internal int m_Id = ++s_NextId;
		internal bool m_Enabled = true;
		internal bool m_IsTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		// world-space axis-aligned bounds
		public Bounds bounds { get { return ComputeBounds(); } }

		internal virtual Bounds ComputeBounds() { return new Bounds(transform.position, Vector3.zero); }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		internal bool IsLive { get { return !m_Destroyed && m_Enabled && m_GameObject.activeInHierarchy; } }

		// a Rigidbody on the object with detectCollisions off takes its colliders out of trigger detection
		internal bool DetectsCollisions
		{
			get
			{
				Rigidbody rb = m_GameObject.GetComponent<Rigidbody>();
				return (object)rb == null || rb.m_DetectCollisions;
			}
		}

		internal override void OnRegister() { Physics.colliders.Add(this); }
		internal override void OnUnregister() { EngineHost.RemoveRef(Physics.colliders, this); }

		internal override void OnCloned(Component original) { m_Id = ++s_NextId; }

		// bounds of a local box (center, size) through the transform: the AABB of the rotated, scaled box
		internal Bounds BoxBounds(Vector3 center, Vector3 size)
		{
			Transform t = transform;
			Vector3 e = Vector3.Scale(Vector3.Mul(size, 0.5f), t.lossyScale);
			Quaternion q = t.rotation;
			Vector3 ax = Quaternion.Rotate(q, new Vector3(e.x, 0f, 0f));
			Vector3 ay = Quaternion.Rotate(q, new Vector3(0f, e.y, 0f));
			Vector3 az = Quaternion.Rotate(q, new Vector3(0f, 0f, e.z));
			Vector3 ext = new Vector3(
				Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
				Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return new Bounds(t.TransformPoint(center), Vector3.Mul(ext, 2f));
		}

		internal Bounds CapsuleBounds(Vector3 center, float radius, float height)
		{
			float halfY = Math.Max(height * 0.5f, radius);
			Vector3 s = Vector3.Abs(transform.lossyScale);
			float rs = radius * Math.Max(s.x, s.z);
			Vector3 c = transform.TransformPoint(center);
			return new Bounds(c, new Vector3(rs * 2f, halfY * s.y * 2f, rs * 2f));
		}
	}

	public class BoxCollider : Collider
	{
		internal Vector3 m_Center = Vector3.zero;
		internal Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override Bounds ComputeBounds() { return BoxBounds(m_Center, m_Size); }
	}

	public class SphereCollider : Collider
	{
		internal Vector3 m_Center = Vector3.zero;
		internal float m_Radius = 0.5f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal override Bounds ComputeBounds()
		{
			Vector3 s = Vector3.Abs(transform.lossyScale);
			float r = m_Radius * Math.Max(s.x, Math.Max(s.y, s.z));
			return new Bounds(transform.TransformPoint(m_Center), new Vector3(r * 2f, r * 2f, r * 2f));
		}
	}

	public class CapsuleCollider : Collider
	{
		internal Vector3 m_Center = Vector3.zero;
		internal float m_Radius = 0.5f;
		internal float m_Height = 2f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		/// <summary>
		/// These bounds always stand upright along the world y axis and ignore the transform's
		/// rotation; a Unity CapsuleCollider has a direction setting and turns with its transform.
		/// </summary>
		internal override Bounds ComputeBounds() { return CapsuleBounds(m_Center, m_Radius, m_Height); }
	}

	public class CharacterController : Collider
	{
		internal Vector3 m_Center = Vector3.zero;
		internal float m_Radius = 0.5f;
		internal float m_Height = 2f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		internal override Bounds ComputeBounds() { return CapsuleBounds(m_Center, m_Radius, m_Height); }

		// Moves the transform; landing on a solid collider tagged floor or platform that was below stops on its top (Below).
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			float bottomBefore = bounds.min.y;
			Transform t = transform;
			t.position = Vector3.Add(t.position, motion);
			// Unity's Move is blocked by any solid collider in every direction and can report
			// Sides and Above; here upward motion is never checked, only objects tagged floor or
			// platform stop it, and only Below is ever set.
			if (motion.y > 0f) return flags;
			foreach (Collider c in Physics.colliders.ToArray())
			{
				if ((object)c == (object)this || !c.IsLive || c.m_IsTrigger || (object)c.m_GameObject == (object)m_GameObject) continue;
				string tag = c.m_GameObject.m_Tag;
				if (tag != "floor" && tag != "platform") continue;
				Bounds mine = bounds;
				Bounds other = c.bounds;
				if (!mine.Intersects(other)) continue;
				if (bottomBefore < other.max.y - 0.01f) continue;
				t.position = Vector3.Add(t.position, new Vector3(0f, other.max.y - mine.min.y, 0f));
				flags |= CollisionFlags.Below;
			}
			return flags;
		}
	}

	public class Rigidbody : Component
	{
		internal Vector3 m_Velocity = Vector3.zero;
		internal Vector3 m_AngularVelocity = Vector3.zero;
		internal bool m_UseGravity = true;
		internal bool m_IsKinematic;
		internal bool m_DetectCollisions = true;
		internal float m_AngularDrag = 0.05f;
		internal float m_Mass = 1f;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public bool detectCollisions { get { return m_DetectCollisions; } set { m_DetectCollisions = value; } }
		public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = value; } }

		// ForceMode.Force: velocity changes by force * fixedDeltaTime / mass
		public void AddForce(Vector3 force)
		{
			if (m_IsKinematic) return;
			m_Velocity = Vector3.Add(m_Velocity, Vector3.Mul(force, Time.fixedDeltaTime / m_Mass));
		}

		public void AddRelativeForce(Vector3 force)
		{
			AddForce(transform.TransformDirection(force));
		}

		public void AddTorque(Vector3 torque)
		{
			if (m_IsKinematic) return;
			// Unity divides torque by the body's inertia tensor, but this stub divides it by mass.
			m_AngularVelocity = Vector3.Add(m_AngularVelocity, Vector3.Mul(torque, Time.fixedDeltaTime / m_Mass));
		}

		internal override void OnRegister() { Physics.bodies.Add(this); }
		internal override void OnUnregister() { EngineHost.RemoveRef(Physics.bodies, this); }

		internal void Integrate(float dt)
		{
			if (m_IsKinematic) return;
			if (m_UseGravity) m_Velocity = Vector3.Add(m_Velocity, Vector3.Mul(Physics.gravity, dt));
			Transform t = transform;
			t.position = Vector3.Add(t.position, Vector3.Mul(m_Velocity, dt));
			float w = m_AngularVelocity.magnitude;
			if (w > 0f)
			{
				t.rotation = Quaternion.Mul(Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_AngularVelocity), t.rotation);
				m_AngularVelocity = Vector3.Mul(m_AngularVelocity, Math.Max(0f, 1f - dt * m_AngularDrag));
			}
		}
	}

	public class Joint : Component
	{
		internal Rigidbody m_ConnectedBody;
		internal Vector3 m_Anchor = Vector3.zero;
		internal Vector3 m_Axis = new Vector3(1f, 0f, 0f);

		public Rigidbody connectedBody { get { return m_ConnectedBody; } set { m_ConnectedBody = value; } }
		public Vector3 anchor { get { return m_Anchor; } set { m_Anchor = value; } }
		public Vector3 axis { get { return m_Axis; } set { m_Axis = value; } }
	}

	public class HingeJoint : Joint
	{
	}

	public static class Physics
	{
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> touchingPairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		/// <summary>
		/// Unity makes gravity a public property that scripts can read and set; here it is
		/// internal.
		/// </summary>
		internal static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static void Clear()
		{
			colliders.Clear();
			bodies.Clear();
			touching.Clear();
			touchingPairs.Clear();
		}

		// one fixed step: move rigidbodies, then trigger messages for pairs where one collider is a trigger
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody rb in bodies.ToArray())
				if (!rb.m_Destroyed && rb.m_GameObject.activeInHierarchy) rb.Integrate(dt);

			List<Collider> live = new List<Collider>();
			foreach (Collider c in colliders)
				if (c.IsLive && c.DetectsCollisions) live.Add(c);
			int n = live.Count;
			Vector3[] lo = new Vector3[n], hi = new Vector3[n];
			int[] order = new int[n];
			for (int i = 0; i < n; i++)
			{
				Bounds b = live[i].bounds;
				lo[i] = b.min;
				hi[i] = b.max;
				order[i] = i;
			}
			// sweep along x, then the pairs in registration order
			Array.Sort(order, (p, q) => lo[p].x.CompareTo(lo[q].x));
			List<long> overlapping = new List<long>();
			for (int a = 0; a < n; a++)
			{
				int i = order[a];
				for (int b = a + 1; b < n; b++)
				{
					int j = order[b];
					if (lo[j].x > hi[i].x) break;
					if (lo[i].y > hi[j].y || lo[j].y > hi[i].y || lo[i].z > hi[j].z || lo[j].z > hi[i].z) continue;
					// Unity sends trigger messages only when at least one of the two colliders has
					// a Rigidbody; here any overlap involving a trigger counts, with or without a
					// Rigidbody.
					if (!live[i].m_IsTrigger && !live[j].m_IsTrigger) continue;
					if ((object)live[i].m_GameObject == (object)live[j].m_GameObject) continue;
					overlapping.Add(i < j ? ((long)i << 32) | (uint)j : ((long)j << 32) | (uint)i);
				}
			}
			overlapping.Sort();
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> stayed = new List<KeyValuePair<Collider, Collider>>();
			foreach (long ij in overlapping)
			{
				Collider a = live[(int)(ij >> 32)], b = live[(int)(ij & 0xffffffff)];
				long key = a.m_Id < b.m_Id ? ((long)a.m_Id << 32) | (uint)b.m_Id : ((long)b.m_Id << 32) | (uint)a.m_Id;
				now.Add(key);
				KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
				if (touching.Contains(key)) stayed.Add(pair);
				else
				{
					entered.Add(pair);
					touchingPairs[key] = pair;
				}
			}
			List<KeyValuePair<Collider, Collider>> exited = new List<KeyValuePair<Collider, Collider>>();
			foreach (long key in touching)
			{
				if (now.Contains(key)) continue;
				KeyValuePair<Collider, Collider> pair = touchingPairs[key];
				touchingPairs.Remove(key);
				// a pair that ended because a collider was disabled, deactivated or destroyed gets no exit message (as in Unity)
				if (pair.Key.IsLive && pair.Value.IsLive) exited.Add(pair);
			}
			touching = now;
			foreach (KeyValuePair<Collider, Collider> p in entered) SendPair(p, Messages.OnTriggerEnter);
			foreach (KeyValuePair<Collider, Collider> p in stayed) SendPair(p, Messages.OnTriggerStay);
			foreach (KeyValuePair<Collider, Collider> p in exited) SendPair(p, Messages.OnTriggerExit);
		}

		static void SendPair(KeyValuePair<Collider, Collider> p, int message)
		{
			Send(p.Key, p.Value, message);
			Send(p.Value, p.Key, message);
		}

		// trigger messages reach every MonoBehaviour of the collider's object, disabled ones too (as in Unity)
		static void Send(Collider self, Collider other, int message)
		{
			if (self.m_Destroyed || other.m_Destroyed) return;
			foreach (Component c in self.m_GameObject.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed || !mb.m_Awakened || !mb.m_GameObject.activeInHierarchy) continue;
				EngineHost.CallMessage(mb, message, other);
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, maxDistance, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Cast(origin, direction, float.PositiveInfinity, out hitInfo);
		}

		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
			if (hits.Length == 0) return false;
			hitInfo = hits[0];
			return true;
		}

		// every live collider the ray enters within maxDistance, nearest first
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			if (dir.magnitude == 0f) return hits.ToArray();
			foreach (Collider c in colliders)
			{
				if (!c.IsLive) continue;
				float d;
				// Hits are found against each collider's axis-aligned bounds rather than its real
				// shape, and no surface normal is set, unlike Unity.
				if (!c.bounds.IntersectRay(origin, dir, out d) || d > maxDistance) continue;
				RaycastHit h = new RaycastHit();
				h.m_Collider = c;
				h.m_Distance = d;
				h.m_Point = Vector3.Add(origin, Vector3.Mul(dir, d));
				hits.Add(h);
			}
			// Unity leaves the order of RaycastAll results undefined; this stub sorts them nearest
			// first.
			hits.Sort((x, y) => x.m_Distance.CompareTo(y.m_Distance));
			return hits.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in colliders)
			{
				if (!c.IsLive) continue;
				// The sphere is tested against the collider's axis-aligned bounds, so a rotated
				// box or a sphere collider can be reported where Unity, which tests the real
				// shape, would not.
				Vector3 closest = c.bounds.ClosestPoint(position);
				if (Vector3.Sub(closest, position).magnitude <= radius) list.Add(c);
			}
			return list.ToArray();
		}
	}
}
