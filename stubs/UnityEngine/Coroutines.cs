// Stands in for the Unity engine (UnityEngine): coroutines (Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation) and their scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
		public WaitForEndOfFrame() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;            // what the coroutine waits for (null = next frame)
		internal double m_ResumeTime;      // WaitForSeconds: Time.time to resume at
		internal int m_YieldFrame;         // frame of the last yield
		internal long m_YieldSeq;          // order of the last yield
		internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

		internal Coroutine() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;
		internal bool m_AllowSceneActivation = true;
		internal string m_SceneName;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }

		public bool allowSceneActivation
		{
			get { return m_AllowSceneActivation; }
			set { m_AllowSceneActivation = value; }
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		static long yieldSeq;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_MethodName = methodName;
			co.m_Stack.Push(routine);
			running.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine until its next yield (or its end).
		internal static void Advance(Coroutine co)
		{
			while (true)
			{
				if (co.m_Done) return;
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					EngineHost.LogException(e);
					Finish(co);
					return;
				}
				if (co.m_Done) return;
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0)
					{
						Finish(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				Coroutine other = y as Coroutine;
				if (other != null)
				{
					if (other.m_Done) continue;
					other.m_Waiters.Add(co);
				}
				WaitForSeconds wfs = y as WaitForSeconds;
				if (wfs != null) co.m_ResumeTime = EngineHost.s_Time + wfs.m_Seconds;
				co.m_Wait = y;
				co.m_YieldFrame = EngineHost.frameCount;
				co.m_YieldSeq = ++yieldSeq;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			if (co.m_Done) return;
			co.m_Done = true;
			running.Remove(co);
			Coroutine[] waiters = co.m_Waiters.ToArray();
			co.m_Waiters.Clear();
			// a coroutine waiting on this one goes on at once, as in Unity
			foreach (Coroutine w in waiters)
				if (!w.m_Done && w.m_Wait == co)
				{
					w.m_Wait = null;
					Advance(w);
				}
		}

		static void Kill(Coroutine co)
		{
			co.m_Done = true;
			running.Remove(co);
		}

		// The per-frame pass after Update: yield null, WaitForSeconds, AsyncOperation.
		internal static void RunFramePhase()
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.m_Done) continue;
				object w = co.m_Wait;
				bool ready;
				if (w == null) ready = co.m_YieldFrame < EngineHost.frameCount;
				else if (w is WaitForSeconds) ready = co.m_YieldFrame < EngineHost.frameCount && EngineHost.s_Time >= co.m_ResumeTime - 1E-07;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).m_IsDone;
				else if (w is WaitForEndOfFrame || w is Coroutine) ready = false;
				else ready = co.m_YieldFrame < EngineHost.frameCount;
				if (ready) Advance(co);
			}
		}

		internal static void RunEndOfFramePhase()
		{
			long phaseStart = yieldSeq;
			foreach (Coroutine co in running.ToArray())
				if (!co.m_Done && co.m_Wait is WaitForEndOfFrame && co.m_YieldSeq <= phaseStart) Advance(co);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running.ToArray())
				if ((object)co.m_Owner == (object)owner) Kill(co);
		}

		internal static void StopByName(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in running.ToArray())
				if ((object)co.m_Owner == (object)owner && co.m_MethodName == methodName) Kill(co);
		}

		internal static void Clear()
		{
			foreach (Coroutine co in running) co.m_Done = true;
			running.Clear();
		}
	}
}
