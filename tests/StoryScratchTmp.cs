using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StoryScratchTmp : GameTest
{
	readonly ITestOutputHelper o;
	public StoryScratchTmp(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void TimeUp()
	{
		var log = new System.Collections.Generic.List<string>();
		EngineHost.LogHandler = s => { if (log.Count < 80 && !s.StartsWith("print")) log.Add(s.Length > 400 ? s.Substring(0, 400) : s); };
		StartGame("level_01");
		GameManager.Instance.allLevelSettings[1].levelTime = 20;
		Run(2);
		for (int i = 0; i < 40 && StateOf("_UIManager") != "State_GUI_updateGUI"; i++) { Press(KeyCode.Return); Run(0.5f); }
		for (int t = 0; t < 80; t++)
		{
			Run(0.5f);
			if (t % 2 == 0) o.WriteLine(t / 2f + " " + Application.loadedLevelName + " " + StateOf("_UIManager") + " " + StateOf("_LevelManager") + " left=" + LevelManager.Instance?.currentLevelTimeLeft + " hp=" + LevelManager.Instance?.harryCtrlScript?.harryHealthLevel + " harry=" + StateOf("Harry"));
		}
		foreach (var l in log) o.WriteLine(l);
	}

	[Fact]
	public void Boss()
	{
		var log = new System.Collections.Generic.List<string>();
		EngineHost.LogHandler = s => { if (log.Count < 60) log.Add(s.Length > 600 ? s.Substring(0, 600) : s); };
		StartGame("level_06");
		Run(2);
		for (int i = 0; i < 40 && StateOf("_UIManager") != "State_GUI_updateGUI"; i++) { Press(KeyCode.Return); Run(0.5f); }
		EngineHost.KeyDown(KeyCode.RightShift);
		for (int t = 0; t < 120; t++)
		{
			KeyCode walk = (t / 6) % 2 == 0 ? KeyCode.D : KeyCode.A;
			EngineHost.KeyDown(walk); Run(0.5f); EngineHost.KeyUp(walk);
			var boss = EngineHost.AllObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Enemy_BouncingBlob_Boss_01>()).FirstOrDefault(b => b != null);
			if (t % 4 == 0) o.WriteLine(t / 2f + " " + StateOf("_UIManager") + " boss=" + (boss == null ? "-" : boss.transform.position + " " + boss.currentEnergyLevel + " " + boss.fsmManager.currentState?.GetType().Name)
				+ " harry=" + LevelManager.Instance.harryCtrlScript.transform.position + " hp=" + LevelManager.Instance.harryCtrlScript.harryHealthLevel);
			if (StateOf("_UIManager") == "State_GUI_showingWinEndScreen") break;
		}
		foreach (var l in log) o.WriteLine(l);
	}
}
