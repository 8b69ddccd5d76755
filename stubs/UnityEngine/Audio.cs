// Stands in for the Unity engine (UnityEngine): AudioSource, AudioClip and AudioListener. Nothing is heard; a source plays for its clip's length.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float m_Length;

		// host: a blank clip (length 0) or one of the given length in seconds
		public AudioClip() { }
		public AudioClip(float length) { m_Length = length; }

		public float length { get { return m_Length; } }
	}

	public sealed class AudioSource : Behaviour
	{
		internal AudioClip m_Clip;
		internal float m_Volume = 1f;
		internal float m_Pitch = 1f;
		internal bool m_Loop;
		bool m_Playing;
		double m_StartTime;      // unscaled time when the current play started
		bool m_Paused;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }

		// playing for the clip's length divided by pitch (audio ignores Time.timeScale, as in Unity), or for ever when looping
		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused) return false;
				if (m_Loop) return (object)m_Clip != null && m_Clip.m_Length > 0f;
				if ((object)m_Clip == null) return false;
				double elapsed = (EngineHost.s_UnscaledTime - m_StartTime) * Math.Abs(m_Pitch);
				return elapsed < m_Clip.m_Length;
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_Paused = false;
			m_StartTime = EngineHost.s_UnscaledTime;
		}

		public void Pause()
		{
			if (m_Playing) m_Paused = true;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		internal override void OnCloned(Component original)
		{
			m_Playing = false;
			m_Paused = false;
		}
	}

	public sealed class AudioListener : Behaviour
	{
		static float s_Volume = 1f;

		public static float volume { get { return s_Volume; } set { s_Volume = value; } }
	}
}
