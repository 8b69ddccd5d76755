// Stands in for the Unity engine (UnityEngine): Object (name, fake-null comparison, Destroy, DontDestroyOnLoad, Instantiate) and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name = "";
		// true once the object is really destroyed (end of frame, DestroyImmediate, scene load, EngineHost.Reset)
		internal bool m_Destroyed;
		internal bool m_DestroyQueued;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.m_Destroyed;
			bool yNull = (object)y == null || y.m_Destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Takes effect at the end of the current frame.
		public static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed || obj.m_DestroyQueued) return;
			obj.m_DestroyQueued = true;
			EngineHost.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			EngineHost.DestroyNow(obj);
		}

		// Keeps the object's root GameObject (and so its whole hierarchy) across scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go == null) return;
			go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, true, position, rotation);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>
	/// Unity's HeaderAttribute derives from PropertyAttribute and keeps its text in a header field;
	/// here it derives straight from Attribute and the constructor discards the text.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	// Instantiate: copies a whole hierarchy with its components, copying the fields Unity serialises
	// (public or [SerializeField], not static/readonly/[NonSerialized]); references to objects inside the
	// copied hierarchy are pointed at the copies. Then Awake/OnEnable run for the copy's active components.
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if ((object)srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
			if ((object)srcGo == null)
			{
				Object copy = (Object)CloneAsset(original);
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> comps = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyObjects(srcGo, null, map, comps);
			root.m_Name = srcGo.m_Name + "(Clone)";
			Transform rt = root.transform;
			if (placed)
			{
				rt.position = position;
				rt.rotation = rotation;
			}
			else
			{
				rt.position = srcGo.transform.position;
				rt.rotation = srcGo.transform.rotation;
			}
			foreach (KeyValuePair<Component, Component> p in comps)
				CopyFields(p.Key, p.Value, map);
			foreach (KeyValuePair<Component, Component> p in comps)
				p.Value.OnCloned(p.Key);
			foreach (KeyValuePair<Component, Component> p in comps)
				EngineHost.RegisterComponent(p.Value);
			EngineHost.ActivateNew(root);
			if (original is Component) return map[original];
			return root;
		}

		static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> comps)
		{
			GameObject go = new GameObject(src.m_Name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Tag = src.m_Tag;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			if ((object)parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)CreateInstance(c.GetType());
				nc.m_GameObject = go;
				go.m_Components.Add(nc);
				if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = nc;
				comps.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in st.m_Children.ToArray())
				if (!child.m_Destroyed) CopyObjects(child.gameObject, t, map, comps);
			return go;
		}

		internal static object CreateInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		/// <summary>
		/// Copies every instance field by plain assignment, private and non-serialised ones
		/// included, so reference-type fields stay shared with the original; Unity copies such an
		/// object through its serialiser instead.
		/// </summary>
		static object CloneAsset(Object original)
		{
			Object copy = (Object)CreateInstance(original.GetType());
			for (Type t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, f.GetValue(original));
			copy.m_Destroyed = false;
			copy.m_DestroyQueued = false;
			return copy;
		}

		static bool IsEngineType(Type t) { return t.Namespace == "UnityEngine"; }

		static bool IsPlumbing(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] result;
			if (fieldCache.TryGetValue(type, out result)) return result;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsPlumbing(t) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsEngineType(t) && typeof(Component).IsAssignableFrom(t))
					{
						list.Add(f); // the engine's own components copy all their state
						continue;
					}
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) continue;
					if (!IsSerializable(f.FieldType)) continue;
					list.Add(f);
				}
			}
			result = list.ToArray();
			fieldCache[type] = result;
			return result;
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			// Engine types count as serialisable here and CopyValue hands the same instance to the
			// copy, whereas Unity's serialiser gives the clone its own AnimationCurve.
			if (IsEngineType(t)) return true; // AnimationCurve and the like: shared
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if ((object)uo != null)
			{
				Object mapped;
				if (map.TryGetValue(uo, out mapped)) return mapped;
				return uo;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || IsEngineType(t)) return v;
			// Past this depth the original object is shared with the copy; Unity's serialiser has
			// its own depth limit of 10 and does not carry data beyond it.
			if (depth > 7) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v;
				IList nl = (IList)Activator.CreateInstance(t, l.Count);
				foreach (object e in l) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy = CreateInstance(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
						if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) continue;
						if (!IsSerializable(f.FieldType)) continue;
						f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
					}
				return copy;
			}
			return v;
		}
	}
}
