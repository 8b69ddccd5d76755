// Stands in for the Unity engine (UnityEngine): how Unity finds and calls the message methods of MonoBehaviours (by reflection, private ones included, cached per type).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class Messages
	{
		/// <summary>
		/// Only these fourteen messages are looked up here, while Unity sends many more, such as
		/// OnCollisionStay, OnCollisionExit and OnMouseDown.
		/// </summary>
		internal const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, LateUpdate = 5, OnGUI = 6,
			OnDisable = 7, OnDestroy = 8, OnApplicationQuit = 9, OnTriggerEnter = 10, OnTriggerStay = 11, OnTriggerExit = 12,
			OnCollisionEnter = 13;

		static readonly string[] names = {
			"Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI",
			"OnDisable", "OnDestroy", "OnApplicationQuit", "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit",
			"OnCollisionEnter"
		};

		static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> byName = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal readonly MethodInfo[] methods = new MethodInfo[names.Length];

		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Messages For(Type type)
		{
			Messages m;
			if (cache.TryGetValue(type, out m)) return m;
			m = new Messages();
			for (int i = 0; i < names.Length; i++)
			{
				// OnCollisionEnter is matched here only when it takes a Collision parameter, while
				// Unity also calls one declared with no parameter.
				Type arg = i >= OnTriggerEnter && i <= OnTriggerExit ? typeof(Collider) : (i == OnCollisionEnter ? typeof(Collision) : null);
				m.methods[i] = Find(type, names[i], arg);
			}
			cache[type] = m;
			return m;
		}

		// the most-derived declaration (an override is invoked once, through virtual dispatch)
		static MethodInfo Find(Type type, string name, Type arg)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(Flags))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (arg == null ? ps.Length == 0 : (ps.Length == 1 && ps[0].ParameterType == arg)) return mi;
				}
			}
			return null;
		}

		// SendMessage / StartCoroutine(string): the method of that name taking no parameter or one.
		internal static MethodInfo FindByName(Type type, string name, object value)
		{
			Dictionary<string, MethodInfo> d;
			if (!byName.TryGetValue(type, out d)) { d = new Dictionary<string, MethodInfo>(); byName[type] = d; }
			MethodInfo found;
			if (d.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(Flags))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					if (mi.GetParameters().Length == 0) { found = mi; break; }
				}
				if (found != null) break;
				foreach (MethodInfo mi in t.GetMethods(Flags))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					if (mi.GetParameters().Length == 1) { found = mi; break; }
				}
			}
			d[name] = found;
			return found;
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				EngineHost.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				EngineHost.LogException(e);
			}
			return null;
		}
	}
}
