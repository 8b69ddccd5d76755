// Stands in for the Unity engine (UnityEngine): Camera (orthographic view maths), Renderer, LineRenderer, TrailRenderer, Material,
// Texture, Texture2D, TextMesh and TextAsset. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		internal float m_OrthographicSize = 5f;
		internal float m_NearClipPlane = 0.3f;
		internal float m_FarClipPlane = 1000f;

		// the first enabled camera tagged "MainCamera" on an active object
		public static Camera main
		{
			get
			{
				foreach (Camera c in all)
					if (!c.m_Destroyed && c.m_Enabled && c.m_GameObject.m_Tag == "MainCamera" && c.m_GameObject.activeInHierarchy) return c;
				return null;
			}
		}

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		/// <summary>
		/// Always derived from Screen.width / Screen.height here; Unity's aspect can also be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }

		// orthographic: from the screen point on the near plane, along the camera's forward
		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float vx = position.x / Screen.width - 0.5f, vy = position.y / Screen.height - 0.5f;
			Vector3 right = t.TransformDirection(Vector3.right);
			Vector3 origin = Vector3.Add(t.position, Vector3.Add(Vector3.Mul(right, vx * 2f * m_OrthographicSize * aspect), Vector3.Mul(t.up, vy * 2f * m_OrthographicSize)));
			origin = Vector3.Add(origin, Vector3.Mul(t.forward, m_NearClipPlane));
			return new Ray(origin, t.forward);
		}

		// (0,0) bottom left to (1,1) top right; z is the distance in front of the camera
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Rotate(Quaternion.Inverse(t.rotation), Vector3.Sub(position, t.position));
			return new Vector3(local.x / (2f * m_OrthographicSize * aspect) + 0.5f, local.y / (2f * m_OrthographicSize) + 0.5f, local.z);
		}

		internal override void OnRegister() { all.Add(this); }
		internal override void OnUnregister() { EngineHost.RemoveRef(all, this); }
	}

	public class Material : Object
	{
		internal Color m_Color = Color.white;
		internal Vector2 m_MainTextureOffset = Vector2.zero;
		internal readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		internal Material() { }

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public Vector2 mainTextureOffset { get { return m_MainTextureOffset; } set { m_MainTextureOffset = value; } }

		public void SetFloat(string name, float value) { m_Floats[name] = value; }
	}

	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		internal Material m_Material;
		internal int m_SortingOrder;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }

		public Material material
		{
			get
			{
				if ((object)m_Material == null) m_Material = new Material();
				return m_Material;
			}
			set { m_Material = value; }
		}

		// the bounds of the object's collider, else a unit box at the transform scaled by its lossy scale
		public Bounds bounds
		{
			// Unity computes a renderer's bounds from what it draws, not from a collider or the
			// transform's scale as this stub does.
			get
			{
				Collider c = m_GameObject.GetComponent<Collider>();
				if ((object)c != null) return c.bounds;
				return new Bounds(transform.position, Vector3.Abs(transform.lossyScale));
			}
		}

		internal override void OnCloned(Component original)
		{
			Material m = ((Renderer)original).m_Material;
			if ((object)m != null)
			{
				Material copy = new Material();
				copy.m_Name = m.m_Name;
				copy.m_Color = m.m_Color;
				copy.m_MainTextureOffset = m.m_MainTextureOffset;
				foreach (KeyValuePair<string, float> e in m.m_Floats) copy.m_Floats[e.Key] = e.Value;
				m_Material = copy;
			}
		}
	}

	public sealed class LineRenderer : Renderer
	{
		internal Vector3[] m_Positions = new Vector3[2];

		public void SetVertexCount(int count)
		{
			Vector3[] p = new Vector3[count];
			System.Array.Copy(m_Positions, p, System.Math.Min(count, m_Positions.Length));
			m_Positions = p;
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("SetPosition index out of bounds!");
				return;
			}
			m_Positions[index] = position;
		}

		internal override void OnCloned(Component original)
		{
			base.OnCloned(original);
			m_Positions = (Vector3[])m_Positions.Clone();
		}
	}

	public sealed class TrailRenderer : Renderer
	{
	}

	public sealed class TextMesh : Component
	{
		internal string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value; } }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class TextAsset : Object
	{
		internal string m_Text;

		public TextAsset(string text) { m_Text = text; }

		public string text { get { return m_Text; } }

		// Unity's TextAsset.ToString returns its text
		public override string ToString() { return m_Text; }
	}
}
