// Stands in for the Unity engine (UnityEngine): Application (scene loading, persistent data path, platform, Quit), Screen, QualitySettings, Resources, Debug, Gizmos and GUI.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		internal static string m_LoadedLevelName = "";
		internal static string m_PersistentDataPath = "";

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName { get { return m_LoadedLevelName; } }
		public static string persistentDataPath { get { return m_PersistentDataPath; } }

		// takes effect at the end of the frame
		public static void LoadLevel(string name)
		{
			if (!EngineHost.HasScene(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			EngineHost.RequestLoad(name);
		}

		// progress is 0.9 while allowSceneActivation is false; the scene loads at the end of a frame where it is true
		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!EngineHost.HasScene(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			op.m_SceneName = name;
			EngineHost.RequestLoadAsync(op);
			return op;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			EngineHost.quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool fullScreen { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Resources
	{
		// no assets are bundled
		public static Object Load(string path)
		{
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Log(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			EngineHost.Log("Warning: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogError(object message)
		{
			EngineHost.Log("Error: " + (message == null ? "Null" : message.ToString()));
		}
	}

	// nothing is drawn
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}

	// immediate-mode GUI: nothing is drawn or clicked
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
	}
}
