// Stands in for the Unity engine (UnityEngine): AudioSource, AudioClip and AudioListener. Nothing is heard.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// blank: length 0
		public float length { get { return 0f; } }
	}

	public sealed class AudioSource : Behaviour
	{
		internal AudioClip m_Clip;
		internal float m_Volume = 1f;
		internal float m_Pitch = 1f;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }

		/// <summary>
		/// Play, Pause, UnPause and Stop are empty here; Unity plays, pauses or stops the clip.
		/// </summary>
		public void Play() { }
		public void Pause() { }
		public void UnPause() { }
		public void Stop() { }
	}

	public sealed class AudioListener : Behaviour
	{
		static float s_Volume = 1f;

		public static float volume { get { return s_Volume; } set { s_Volume = value; } }
	}
}
