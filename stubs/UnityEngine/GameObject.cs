// Stands in for the Unity engine (UnityEngine): GameObject (active state, tag, components, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal bool m_DontDestroyOnLoad;
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;

		public GameObject(string name)
		{
			m_Name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineHost.allObjects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored as the tag. Unity accepts only tags defined in the project and
			// logs an error for any other.
			set { m_Tag = value; }
		}

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was == now) return;
			if (now) EngineHost.ActivateTree(this);
			else EngineHost.DeactivateTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Cloner.CreateInstance(type);
			foreach (FieldInfo f in Cloner.SerializedFields(type)) // a serialized string is "", as Unity's
				if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
			c.m_GameObject = this;
			m_Components.Add(c);
			EngineHost.RegisterComponent(c);
			EngineHost.ActivateNewComponent(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T && !c.m_Destroyed) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			return FindInChildren<T>(this);
		}

		static T FindInChildren<T>(GameObject go)
		{
			T found = go.GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (!child.m_GameObject.m_ActiveSelf) continue;
				found = FindInChildren<T>(child.m_GameObject);
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy) CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
		{
			foreach (Component c in go.m_Components)
				if (c is T && !c.m_Destroyed) list.Add((T)(object)c);
			foreach (Transform child in go.m_Transform.m_Children)
				if (includeInactive || child.m_GameObject.m_ActiveSelf) CollectInChildren(child.m_GameObject, includeInactive, list);
		}

		// Calls the named method (public or private) on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed) continue;
					MethodInfo m = Messages.FindByName(mb.GetType(), methodName, value);
					if (m == null) continue;
					received = true;
					object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
					Messages.Invoke(mb, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only, as in Unity. A name with '/' is a path of names ("Parent/Child"; leading '/' = from a root).
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (GameObject go in EngineHost.allObjects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (MatchesPath(go, parts, fromRoot)) return go;
			}
			return null;
		}

		static bool MatchesPath(GameObject go, string[] parts, bool fromRoot)
		{
			Transform t = go.m_Transform;
			int i = parts.Length - 1;
			for (; i >= 0; i--)
			{
				if (parts[i].Length == 0 && i == 0 && fromRoot) break;
				if ((object)t == null || t.m_GameObject.m_Name != parts[i]) return false;
				t = t.m_Parent;
			}
			if (fromRoot && (object)t != null) return false;
			return true;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag simply finds nothing here, and the same holds for
			// FindGameObjectsWithTag below. Unity throws a UnityException for a tag that is not
			// defined.
			foreach (GameObject go in EngineHost.allObjects)
				if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineHost.allObjects)
				if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}
}
