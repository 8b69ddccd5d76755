// Stands in for the Unity engine (UnityEngine): legacy Animation (named clips played for their length), AnimationState, AnimationClip,
// AnimationCurve/Keyframe, and ParticleSystem. Nothing moves; only the play state and times are kept.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		internal float m_Length;
		internal List<AnimationEvent> m_Events = new List<AnimationEvent>();

		// host: a clip of that length in seconds
		public AnimationClip() { }
		public AnimationClip(float length) { m_Length = length; }

		public float length { get { return m_Length; } }

		// host: an event sent to the animated object when the clip's time passes it
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationState
	{
		internal string m_Name;
		internal AnimationClip m_Clip;
		internal float m_Speed = 1f;
		internal float m_Time;
		internal bool m_Playing;

		internal AnimationState(string name, AnimationClip clip) { m_Name = name; m_Clip = clip; }

		public AnimationClip clip { get { return m_Clip; } }
		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public float time { get { return m_Time; } set { m_Time = value; } }
		/// <summary>
		/// name is internal and read-only here, and length below is internal too. In Unity both are
		/// public on AnimationState, and name can also be set.
		/// </summary>
		internal string name { get { return m_Name; } }
		internal float length { get { return (object)m_Clip != null ? m_Clip.m_Length : 0f; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> all = new List<Animation>();

		internal AnimationClip m_DefaultClip;
		internal List<AnimationState> m_States = new List<AnimationState>();
		List<string> m_Queue = new List<string>();

		// the default clip
		public AnimationClip clip { get { return m_DefaultClip; } set { m_DefaultClip = value; } }

		// host: adds a named clip; the first one added becomes the default clip
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = Find(newName);
			if (s != null) s.m_Clip = clip;
			else m_States.Add(new AnimationState(newName, clip));
			if ((object)m_DefaultClip == null) m_DefaultClip = clip;
		}

		public int GetClipCount() { return m_States.Count; }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.m_Playing;
		}

		public bool Play()
		{
			if ((object)m_DefaultClip == null) return false;
			foreach (AnimationState s in m_States)
				if ((object)s.m_Clip == (object)m_DefaultClip) return Play(s.m_Name);
			AddClip(m_DefaultClip, m_DefaultClip.name);
			return Play(m_DefaultClip.name);
		}

		// stops the other clips and plays this one from the start
		public bool Play(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in m_States) o.m_Playing = false;
			m_Queue.Clear();
			s.m_Time = 0f;
			s.m_Playing = true;
			if (s.length <= 0f) s.m_Playing = false;
			return true;
		}

		// plays after the clips playing now have finished
		public AnimationState PlayQueued(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null) return null;
			bool anyPlaying = false;
			foreach (AnimationState o in m_States) anyPlaying |= o.m_Playing;
			if (anyPlaying) m_Queue.Add(animation);
			else Play(animation);
			return s;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States)
			{
				s.m_Playing = false;
				s.m_Time = 0f;
			}
			m_Queue.Clear();
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState s in m_States)
				if (s.m_Name == name) return s;
			return null;
		}

		void Tick(float dt)
		{
			bool anyPlaying = false;
			foreach (AnimationState s in m_States)
			{
				if (!s.m_Playing) continue;
				float from = s.m_Time;
				s.m_Time += dt * s.m_Speed;
				// An event whose function no component has is skipped silently, because of
				// DontRequireReceiver. Unity instead logs an error that the AnimationEvent has no
				// receiver.
				foreach (AnimationEvent e in s.m_Clip.m_Events.ToArray())
					if ((e.time > from || (from == 0f && e.time == 0f)) && e.time <= s.m_Time)
						gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
				if (s.m_Time >= s.length || s.m_Time < 0f)
				{
					s.m_Playing = false;
					s.m_Time = 0f;
				}
				else anyPlaying = true;
			}
			if (!anyPlaying && m_Queue.Count > 0)
			{
				string next = m_Queue[0];
				m_Queue.RemoveAt(0);
				List<string> rest = new List<string>(m_Queue);
				Play(next);
				m_Queue.AddRange(rest);
			}
		}

		internal static void TickAll(float dt)
		{
			foreach (Animation a in all.ToArray())
				if (!a.m_Destroyed && a.m_Enabled && a.m_GameObject.activeInHierarchy) a.Tick(dt);
		}

		internal override void OnRegister() { all.Add(this); }
		internal override void OnUnregister() { EngineHost.RemoveRef(all, this); }

		internal override void OnCloned(Component original)
		{
			List<AnimationState> states = new List<AnimationState>();
			foreach (AnimationState s in ((Animation)original).m_States)
			{
				AnimationState c = new AnimationState(s.m_Name, s.m_Clip);
				c.m_Speed = s.m_Speed;
				states.Add(c);
			}
			m_States = states;
			m_Queue = new List<string>();
		}
	}

	public struct Keyframe
	{
		internal float m_Time, m_Value, m_InTangent, m_OutTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = inTangent;
			m_OutTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		internal Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = (Keyframe[])keys.Clone();
			Array.Sort(m_Keys, (a, b) => a.m_Time.CompareTo(b.m_Time));
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		// Hermite between keys with their tangents (as Unity), clamped outside the keys
		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0) return 0f;
			if (time <= m_Keys[0].m_Time) return m_Keys[0].m_Value;
			Keyframe last = m_Keys[m_Keys.Length - 1];
			if (time >= last.m_Time) return last.m_Value;
			for (int i = 0; i < m_Keys.Length - 1; i++)
			{
				Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
				if (time > k1.m_Time) continue;
				float dt = k1.m_Time - k0.m_Time;
				if (dt <= 0f) return k1.m_Value;
				float t = (time - k0.m_Time) / dt;
				float t2 = t * t, t3 = t2 * t;
				float m0 = k0.m_OutTangent * dt, m1 = k1.m_InTangent * dt;
				return (2f * t3 - 3f * t2 + 1f) * k0.m_Value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * k1.m_Value + (t3 - t2) * m1;
			}
			return last.m_Value;
		}
	}

	public sealed class ParticleSystem : Component
	{
		public uint randomSeed { get; set; }

		/// <summary>
		/// Play has an empty body in this stub, so no particles are emitted. In Unity it starts the
		/// system emitting.
		/// </summary>
		public void Play() { }
	}
}
