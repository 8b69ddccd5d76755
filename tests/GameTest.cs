using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, in a fresh data folder, and plays it with keys.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A fresh folder for each test instance, so one test's saves never reach another; Dispose
	/// deletes it.
	/// </summary>
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "harry-test-" + Guid.NewGuid().ToString("N"));

	/// <summary>
	/// Log lines are dropped unless a test sets its own handler, as MenuTests.Listen does.
	/// </summary>
	protected GameTest() { EngineHost.LogHandler = s => { }; }

	// A launch after the first: the tutorial has been offered once already.
	protected void StartGame(string scene = "mainUI", bool firstLaunch = false)
	{
		// Reset comes before the static events are cleared and the seed is set, so nothing from
		// the previous launch survives them.
		EngineHost.Reset(dataPath);
		// a fresh launch: no handler of an earlier test's objects is left on the game's static events
		foreach (Type t in typeof(GameManager).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!t.ContainsGenericParameters && typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		UnityEngine.Random.seed = 1; // the same enemies and waves each run
		// Without this flag the launch counts as the first. With firstLaunch true it stays unset,
		// so the tutorial offer shows.
		if (!firstLaunch) CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("PreviouslyLaunched", true);
		Scenes.Start(dataPath, scene);
	}

	protected void Press(KeyCode key) { EngineHost.Press(key); }
	protected void Run(float seconds) { EngineHost.Run(seconds); }

	// a launch after the tutorial: main menu -> story -> mission map, floor 1
	protected void OpenFloor1()
	{
		StartGame();
		Run(2);
		GameManager.Instance.hasPlayedTutorial = GameManager.Instance.hasBeenPlayedBefore = true;
		Press(KeyCode.Return); Run(2); Press(KeyCode.Return); Run(2);
		for (int i = 0; i < 4; i++) Press(KeyCode.RightArrow);
		Press(KeyCode.Return); Run(2);
		Press(KeyCode.Return); Run(1);
	}

	// a story level's start dialogue, mission box and countdown, skipped with Return until the level plays
	protected void PlayIntro()
	{
		// At most 40 presses, or 20 seconds of game time. The loop stops as soon as the HUD state
		// plays, so no extra Return reaches the level.
		for (int i = 0; i < 40 && StateOf("_UIManager") != "State_GUI_updateGUI"; i++) { Press(KeyCode.Return); Run(0.5f); }
	}

	protected static string StateOf(string owner)
	{
		GameObject go = GameObject.Find(owner);
		FSM_StateManager fsm = go == null ? null : go.GetComponentInChildren<FSM_StateManager>();
		// Null when the object, its state manager or its current state is missing, so callers
		// compare against a state name without null checks.
		return fsm == null || fsm.currentState == null ? null : fsm.currentState.GetType().Name;
	}

	public void Dispose()
	{
		EngineHost.Reset(dataPath);
		// A folder still in use is left behind rather than failing the test.
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
