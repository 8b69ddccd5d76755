// Stands in for the Unity engine (UnityEngine): the player loop. EngineHost is what the host (example program, tests) drives
// in place of Unity: scene builders, frames, keys, log output; it also holds the engine's object registries and life cycle.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Every frame here lasts exactly this long, whatever real time passes. In Unity a frame
		/// lasts as long as the machine takes to produce it, so deltaTime varies from frame to
		/// frame.
		/// </summary>
		internal const double FrameTime = 1.0 / 60.0;

		// registries
		internal static readonly List<GameObject> allObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static int building;
		static string pendingLoad;
		static AsyncOperation pendingAsync;

		// clocks
		internal static int frameCount;
		internal static double s_Time, s_UnscaledTime, s_Realtime, s_TimeSinceLevelLoad, s_FixedAccumulator;
		internal static float s_DeltaTime, s_UnscaledDeltaTime;
		internal static float s_TimeScale = 1f;
		internal static bool s_InFixedStep;

		public static bool quitRequested;

		public static event Action OnReset;
		public static event Action BeforeUpdate;
		public static Action<string> LogHandler = Console.WriteLine;

		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				foreach (GameObject go in allObjects.ToArray())
					if (!go.m_Destroyed) yield return go;
			}
		}

		// Destroys every object (OnDisable/OnDestroy first, as Unity's teardown, so static events are left) and resets input, time,
		// pending loads; loads PlayerPrefs from the folder.
		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in allObjects.ToArray())
				if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null) DestroyNow(go);
			foreach (GameObject go in allObjects.ToArray())
			{
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
					c.OnUnregister();
				}
				go.m_Destroyed = true;
			}
			allObjects.Clear();
			behaviours.Clear();
			pendingDestroy.Clear();
			startQueue.Clear();
			deferred.Clear();
			Coroutines.Clear();
			Physics.Clear();
			building = 0;
			pendingLoad = null;
			pendingAsync = null;
			frameCount = 0;
			s_Time = s_UnscaledTime = s_Realtime = s_TimeSinceLevelLoad = s_FixedAccumulator = 0.0;
			s_DeltaTime = s_UnscaledDeltaTime = 0f;
			s_TimeScale = 1f;
			s_InFixedStep = false;
			quitRequested = false;
			Input.Clear();
			Event.current = null;
			AudioListener.volume = 1f;
			Screen.fullScreen = false;
			Application.m_LoadedLevelName = "";
			Application.m_PersistentDataPath = persistentDataPath;
			PlayerPrefs.Load();
			if (OnReset != null) OnReset();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static bool HasScene(string name) { return scenes.ContainsKey(name); }

		// Loads at once: destroys the objects not kept by DontDestroyOnLoad, runs the builder, sets loadedLevelName.
		public static void LoadScene(string name)
		{
			if (!HasScene(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in allObjects.ToArray())
				if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
			Application.m_LoadedLevelName = name;
			s_TimeSinceLevelLoad = 0.0;
			RunBuilder(scenes[name]);
		}

		static void RunBuilder(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			MonoBehaviour[] list = deferred.ToArray();
			deferred.Clear();
			foreach (MonoBehaviour mb in list) mb.m_Deferred = false;
			foreach (MonoBehaviour mb in list)
				if (!mb.m_Destroyed && !mb.m_Awakened && mb.m_GameObject.activeInHierarchy) AwakeAndEnable(mb);
		}

		internal static void RequestLoad(string name) { pendingLoad = name; }
		internal static void RequestLoadAsync(AsyncOperation op) { pendingAsync = op; }

		public static void KeyDown(KeyCode k) { Input.HostKeyDown(k); }
		public static void KeyUp(KeyCode k) { Input.HostKeyUp(k); }

		public static void Press(KeyCode k)
		{
			KeyDown(k);
			Step();
			KeyUp(k);
			Step();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		// Calls OnApplicationQuit on every active MonoBehaviour.
		public static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awakened && mb.m_GameObject.activeInHierarchy) CallMessage(mb, Messages.OnApplicationQuit);
		}

		// One frame: 1/60 s of game time times Time.timeScale.
		public static void Step()
		{
			frameCount++;
			s_UnscaledDeltaTime = (float)FrameTime;
			s_UnscaledTime += FrameTime;
			// Real time advances by the fixed frame length, not by the wall clock, unlike Unity's
			// realtimeSinceStartup.
			s_Realtime += FrameTime;
			s_DeltaTime = (float)(FrameTime * s_TimeScale);
			s_Time += FrameTime * s_TimeScale;
			s_TimeSinceLevelLoad += FrameTime * s_TimeScale;

			Input.Latch();
			if (BeforeUpdate != null) BeforeUpdate();
			RunStarts();

			s_FixedAccumulator += FrameTime * s_TimeScale;
			// The fixed step here equals the frame length, so at a time scale of 1 each frame runs
			// exactly one FixedUpdate. Unity's default fixed step is 0.02 s, which leaves some
			// frames with none.
			while (s_FixedAccumulator >= FrameTime - 1E-09)
			{
				s_FixedAccumulator -= FrameTime;
				s_InFixedStep = true;
				try
				{
					CallAll(Messages.FixedUpdate);
					Physics.Simulate((float)FrameTime);
				}
				finally { s_InFixedStep = false; }
			}

			RunStarts();
			CallAll(Messages.Update);
			Coroutines.RunFramePhase();
			Animation.TickAll(s_DeltaTime);
			CallAll(Messages.LateUpdate);

			// OnGUI gets one Repaint call when no key went down this frame. Otherwise it gets one
			// KeyDown call per key and no Repaint. Unity also sends a Layout event before each
			// event and repaints every frame.
			List<KeyCode> downs = Input.downOrder;
			if (downs.Count == 0)
			{
				Event.current = new Event(EventType.Repaint, KeyCode.None);
				CallAll(Messages.OnGUI);
			}
			else
			{
				foreach (KeyCode k in downs.ToArray())
				{
					Event.current = new Event(EventType.KeyDown, k);
					CallAll(Messages.OnGUI);
				}
			}
			Event.current = null;

			Coroutines.RunEndOfFramePhase();
			ProcessDestroys();
			ProcessLoads();
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (!o.m_Destroyed) DestroyNow(o);
			}
		}

		static void ProcessLoads()
		{
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
			else if (pendingAsync != null)
			{
				AsyncOperation op = pendingAsync;
				if (op.m_AllowSceneActivation)
				{
					pendingAsync = null;
					LoadScene(op.m_SceneName);
					op.m_Progress = 1f;
					op.m_IsDone = true;
				}
				else op.m_Progress = 0.9f;
			}
			ProcessDestroys();
		}

		// ---- life cycle ----

		internal static void CallMessage(MonoBehaviour mb, int message)
		{
			MethodInfo m = mb.m_Messages.methods[message];
			if (m != null) Messages.Invoke(mb, m, null);
		}

		internal static void CallMessage(MonoBehaviour mb, int message, object arg)
		{
			MethodInfo m = mb.m_Messages.methods[message];
			if (m != null) Messages.Invoke(mb, m, new object[] { arg });
		}

		// As Unity's behaviour manager: the behaviours of a pass are those enabled when it begins (one enabled during the pass
		// gets its first call the next pass); one disabled or destroyed during the pass is skipped.
		static void CallAll(int message)
		{
			List<MonoBehaviour> pass = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in behaviours)
				if (mb.m_Messages.methods[message] != null && IsLive(mb)) pass.Add(mb);
			foreach (MonoBehaviour mb in pass)
				if (IsLive(mb)) CallMessage(mb, message);
		}

		static bool IsLive(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Started && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
		}

		internal static void QueueStart(MonoBehaviour mb)
		{
			if (mb.m_StartQueued) return;
			mb.m_StartQueued = true;
			startQueue.Add(mb);
		}

		static void RunStarts()
		{
			if (startQueue.Count == 0) return;
			foreach (MonoBehaviour mb in startQueue.ToArray())
			{
				if (mb.m_Destroyed || mb.m_Started)
				{
					RemoveRef(startQueue, mb);
					mb.m_StartQueued = false;
					continue;
				}
				if (!mb.m_Awakened || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy) continue;
				RemoveRef(startQueue, mb);
				mb.m_StartQueued = false;
				mb.m_Started = true;
				CallMessage(mb, Messages.Start);
			}
		}

		internal static void RegisterComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				mb.m_Messages = Messages.For(mb.GetType());
				behaviours.Add(mb);
				if (building > 0)
				{
					mb.m_Deferred = true;
					deferred.Add(mb);
				}
			}
			c.OnRegister();
		}

		// AddComponent: Awake + OnEnable at once on an active object (deferred while a scene builder runs).
		internal static void ActivateNewComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || mb.m_Deferred) return;
			if (mb.m_GameObject.activeInHierarchy) AwakeAndEnable(mb);
		}

		// Instantiate: Awake + OnEnable for the clone's active components.
		internal static void ActivateNew(GameObject root)
		{
			if (root.activeInHierarchy) ActivateTree(root);
		}

		static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.m_Awakened)
			{
				mb.m_Awakened = true;
				CallMessage(mb, Messages.Awake);
				if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
			}
			if (mb.m_Enabled)
			{
				CallMessage(mb, Messages.OnEnable);
				if (!mb.m_Started) QueueStart(mb);
			}
		}

		// The object became active in the hierarchy: Awake (first time) and OnEnable for it and its active children.
		internal static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed || mb.m_Deferred) continue;
				if (!go.activeInHierarchy) return;
				AwakeAndEnable(mb);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (!child.m_Destroyed && child.m_GameObject.m_ActiveSelf && child.m_GameObject.activeInHierarchy) ActivateTree(child.m_GameObject);
		}

		// The object became inactive in the hierarchy: OnDisable for enabled components; their coroutines stop.
		internal static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed || !mb.m_Awakened) continue;
				if (mb.m_Enabled) CallMessage(mb, Messages.OnDisable);
				Coroutines.StopAll(mb);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (!child.m_Destroyed && child.m_GameObject.m_ActiveSelf) DeactivateTree(child.m_GameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				if (go.activeInHierarchy) DeactivateTree(go);
				if (go.m_Destroyed) return;
				Transform parent = go.m_Transform.m_Parent;
				DestroyTree(go);
				if ((object)parent != null) RemoveRef(parent.m_Children, go.m_Transform);
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && mb.m_Awakened)
				{
					if (mb.m_Enabled && mb.m_GameObject.activeInHierarchy) CallMessage(mb, Messages.OnDisable);
					CallMessage(mb, Messages.OnDestroy);
				}
				DestroyComponent(c);
				RemoveRef(c.m_GameObject.m_Components, c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && mb.m_Awakened && !mb.m_Destroyed) CallMessage(mb, Messages.OnDestroy);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
			foreach (Component c in go.m_Components) DestroyComponent(c);
			go.m_Destroyed = true;
			RemoveRef(allObjects, go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				Coroutines.StopAll(mb);
				RemoveRef(behaviours, mb);
			}
			c.OnUnregister();
			c.m_Destroyed = true;
		}

		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			for (int i = 0; i < list.Count; i++)
				if (ReferenceEquals(list[i], item))
				{
					list.RemoveAt(i);
					return;
				}
		}

		// Unity logs an exception thrown by game code and goes on.
		internal static void LogException(Exception e)
		{
			string[] lines = (e.StackTrace ?? "").Split('\n');
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(e.GetType().FullName).Append(": ").Append(e.Message);
			// At most six non-empty stack trace lines are logged after the message. Unity's log
			// carries the whole trace.
			int shown = 0;
			foreach (string line in lines)
			{
				string l = line.Trim();
				if (l.Length == 0) continue;
				sb.Append('\n').Append("  ").Append(l);
				if (++shown >= 6) break;
			}
			Debug.LogError(sb.ToString());
		}

		internal static void Log(string message)
		{
			Action<string> h = LogHandler;
			if (h != null) h(message);
		}
	}
}
