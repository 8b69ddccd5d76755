// Stands in for the Unity engine (UnityEngine): Transform (hierarchy, local/world position, rotation, scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		// Setting keeps the world position, rotation and scale (as Unity's `parent =`).
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if ((object)value == (object)m_Parent) return;
				bool was = m_GameObject.activeInHierarchy;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				if ((object)m_Parent != null) EngineHost.RemoveRef(m_Parent.m_Children, this);
				m_Parent = value;
				if ((object)value != null) value.m_Children.Add(this);
				position = pos;
				rotation = rot;
				m_LocalScale = (object)value == null ? scale : Vector3.InvScale(scale, value.lossyScale);
				bool now = m_GameObject.activeInHierarchy;
				if (was != now)
				{
					if (now) EngineHost.ActivateTree(m_GameObject);
					else EngineHost.DeactivateTree(m_GameObject);
				}
			}
		}

		internal Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : Quaternion.Mul(m_Parent.rotation, m_LocalRotation); }
			set
			{
				Quaternion q = Quaternion.Normalize(value);
				m_LocalRotation = (object)m_Parent == null ? q : Quaternion.Normalize(Quaternion.Mul(Quaternion.Inverse(m_Parent.rotation), q));
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.ToEuler(); }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		internal Vector3 lossyScale
		{
			// Multiplies the scales axis by axis and ignores parent rotation, unlike Unity, whose
			// lossyScale comes from the world matrix and so can differ under a rotated parent with
			// non-uniform scale.
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return Quaternion.Rotate(rotation, Vector3.forward); } }
		public Vector3 up { get { return Quaternion.Rotate(rotation, Vector3.up); } }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = Vector3.Add(m_LocalPosition, Quaternion.Rotate(m_LocalRotation, Vector3.Scale(m_LocalScale, position)));
			return (object)m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (object)m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
			return Vector3.InvScale(Quaternion.Rotate(Quaternion.Inverse(m_LocalRotation), Vector3.Sub(p, m_LocalPosition)), m_LocalScale);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return Quaternion.Rotate(rotation, direction);
		}

		// Space.Self: moves along the object's own axes.
		public void Translate(Vector3 translation)
		{
			position = Vector3.Add(position, TransformDirection(translation));
		}

		// Space.Self
		public void Rotate(Vector3 eulerAngles)
		{
			m_LocalRotation = Quaternion.Normalize(Quaternion.Mul(m_LocalRotation, Quaternion.Euler(eulerAngles)));
		}

		// Space.Self: about the local axis.
		public void Rotate(Vector3 axis, float angle)
		{
			rotation = Quaternion.Mul(rotation, Quaternion.AngleAxis(angle, axis));
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = Vector3.Add(point, Quaternion.Rotate(q, Vector3.Sub(position, point)));
			rotation = Quaternion.Mul(q, rotation);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = Vector3.Sub(worldPosition, position);
			if (dir.magnitude < 1E-05f) return;
			rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}
}
