// Stands in for the Unity engine (UnityEngine): Time. A frame is 1/60 s of game time times timeScale; the clocks are kept by EngineHost.
namespace UnityEngine
{
	public static class Time
	{
		// inside FixedUpdate, deltaTime is the fixed step (as in Unity)
		public static float deltaTime { get { return EngineHost.s_InFixedStep ? fixedDeltaTime : EngineHost.s_DeltaTime; } }
		/// <summary>
		/// Read-only in this stub, unlike Unity, where fixedDeltaTime can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return (float)EngineHost.FrameTime; } }
		public static float time { get { return (float)EngineHost.s_Time; } }
		public static float unscaledDeltaTime { get { return EngineHost.s_UnscaledDeltaTime; } }
		public static float unscaledTime { get { return (float)EngineHost.s_UnscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)EngineHost.s_Realtime; } }
		public static float timeSinceLevelLoad { get { return (float)EngineHost.s_TimeSinceLevelLoad; } }

		public static float timeScale
		{
			get { return EngineHost.s_TimeScale; }
			set { EngineHost.s_TimeScale = value < 0f ? 0f : value; }
		}
	}
}
