// Stands in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (enabled, coroutines, print).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override string GetName() { return m_GameObject.m_Name; }
		internal override void SetName(string value) { m_GameObject.m_Name = value; }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		// engine hooks: registries of engine components (colliders, cameras, ...), state fix-up after Instantiate
		internal virtual void OnRegister() { }
		internal virtual void OnUnregister() { }
		internal virtual void OnCloned(Component original) { }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb == null || m_Destroyed || !mb.m_Awakened || !m_GameObject.activeInHierarchy) return;
				if (value)
				{
					EngineHost.CallMessage(mb, Messages.OnEnable);
					if (!mb.m_Started) EngineHost.QueueStart(mb);
				}
				else EngineHost.CallMessage(mb, Messages.OnDisable);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awakened;
		internal bool m_Started;
		internal bool m_StartQueued;
		internal bool m_Deferred;
		internal Messages m_Messages;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		// Starts the IEnumerator method of that name (public or private, no parameters).
		public Coroutine StartCoroutine(string methodName)
		{
			System.Reflection.MethodInfo m = Messages.FindByName(GetType(), methodName, null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			// A method that takes a parameter is given null, as Unity does for
			// StartCoroutine(name) when no value is passed.
			try { routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }); }
			catch (System.Reflection.TargetInvocationException e) { EngineHost.LogException(e.InnerException ?? e); return null; }
			return Coroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Coroutines.StopByName(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}
	}
}
