using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class VersusDebugTmp : GameTest
{
	readonly ITestOutputHelper o;
	public VersusDebugTmp(ITestOutputHelper o) { this.o = o; }

	void Dump(string tag)
	{
		var lm = LevelManager.Instance;
		var mpm = MultiplayerManager.Instance;
		string s = tag + " t=" + Time.time.ToString("0.0") + " mp=" + StateOf("_MultiplayerManager") + " ui=" + StateOf("_UIManager");
		if (lm != null && lm.harryCtrlScript != null)
		{
			foreach (var h in lm.allHarryCtrlScripts)
				s += " | P" + h.playerNumber + " x=" + h.transform.position.x.ToString("0") + " y=" + h.transform.position.y.ToString("0") + " combo=" + h.currentCombo + " st=" + (h.fsmManager.currentState == null ? "-" : h.fsmManager.currentState.GetType().Name) + " fire=" + h.inputScript.fireIsDown;
			s += " | elevL=" + mpm.leftElevator.transform.position.y.ToString("0") + " elevR=" + mpm.rightElevator.transform.position.y.ToString("0");
			s += " enemies=" + GameObject.FindGameObjectsWithTag("enemy").Count(g => g.activeInHierarchy) + " lt=" + lm.currentLevelTime.ToString("0.0");
		}
		s += " wins=" + GameManager.Instance.multiplayerWinsPlayerOne + ":" + GameManager.Instance.multiplayerWinsPlayerTwo;
		o.WriteLine(s);
	}

	[Fact]
	public void Debug()
	{
		var log = new System.Collections.Generic.List<string>();
		StartGame(LevelScenes.Versus);
		EngineHost.LogHandler = m => { if (m.Contains("xception") || m.Contains("rror")) log.Add(m); };
		Run(1);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Run(4);
		Dump("start");
		EngineHost.KeyDown(KeyCode.LeftShift);
		for (int i = 0; i < 30; i++) { Run(1); Dump("" + i); }
		foreach (var l in log.Take(3)) o.WriteLine("LOG " + l);
	}
}
