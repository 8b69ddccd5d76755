// The scenes the code loads, registered with the engine stand-in, and what the player sees of them.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Scenes
{
	public static void RegisterAll()
	{
		MenuScenes.Register();
		LevelScenes.Register();
	}

	// A fresh game: nothing alive, saved data in persistentDataPath, the scenes registered, the first scene loaded.
	public static void Start(string persistentDataPath, string scene = "mainUI")
	{
		EngineHost.Reset(persistentDataPath);
		RegisterAll();
		EngineHost.LoadScene(scene);
	}

	// The scene, each live FSM's owner and current state, and the texts on screen.
	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene: " + Application.loadedLevelName);
		List<string> texts = new List<string>();
		foreach (GameObject go in EngineHost.AllObjects)
		{
			if (!go.activeInHierarchy) continue;
			FSM_StateManager fsm = go.GetComponent<FSM_StateManager>();
			if (fsm != null && fsm.enabled && fsm.currentState != null)
			{
				Transform owner = fsm.transform.parent != null ? fsm.transform.parent : fsm.transform;
				s.AppendLine("fsm " + owner.name + ": " + fsm.currentState.GetType().Name);
			}
			tk2dTextMesh tk2dText = go.GetComponent<tk2dTextMesh>();
			TextMesh text = go.GetComponent<TextMesh>();
			string shown = tk2dText != null ? tk2dText.text : text != null ? text.text : null;
			if (!string.IsNullOrEmpty(shown)) texts.Add("text " + go.name + ": " + shown);
		}
		UIControllerManager ui = UIControllerManager.Instance;
		if (ui != null && ui.currentSelScript != null) s.AppendLine("selected: " + ui.currentSelScript.name + (ui.isActive ? "" : " (keys off)"));
		foreach (string line in texts) s.AppendLine(line);
		return s.ToString().TrimEnd();
	}
}
