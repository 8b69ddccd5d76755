using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class VersusDebugTmp : GameTest
{
	readonly ITestOutputHelper o;
	public VersusDebugTmp(ITestOutputHelper o) { this.o = o; }

	string Dump()
	{
		var lm = LevelManager.Instance;
		var mpm = MultiplayerManager.Instance;
		string s = " t=" + Time.time.ToString("0.0") + " mp=" + StateOf("_MultiplayerManager") + " ui=" + StateOf("_UIManager");
		if (lm != null && lm.harryCtrlScript != null)
		{
			foreach (var h in lm.allHarryCtrlScripts)
				s += " | P" + h.playerNumber + " combo=" + h.currentCombo + " hp=" + h.harryHealthLevel + " st=" + (h.fsmManager.currentState == null ? "-" : h.fsmManager.currentState.GetType().Name.Replace("State_Harry_", ""));
			s += " | elevL=" + mpm.leftElevator.transform.position.y.ToString("0") + " elevR=" + mpm.rightElevator.transform.position.y.ToString("0");
		}
		s += " wins=" + GameManager.Instance.multiplayerWinsPlayerOne + ":" + GameManager.Instance.multiplayerWinsPlayerTwo;
		return s;
	}

	[Theory]
	[InlineData(1)] [InlineData(2)]
	public void Debug(int winner)
	{
		for (int seed = 1; seed <= 8; seed++)
		{
			StartGame(LevelScenes.Versus);
			UnityEngine.Random.seed = seed;
			Run(1);
			Press(KeyCode.Return);
			Press(KeyCode.Return);
			Run(4);
			EngineHost.KeyDown(KeyCode.LeftShift);
			EngineHost.KeyDown(KeyCode.LeftControl);
			string last = ""; string res = "TIMEOUT"; int presses = 0;
			for (int i = 0; i < 200; i++)
			{
				Run(0.5f);
				var lm = LevelManager.Instance;
				var h = winner == 1 ? lm.harryCtrlScript : lm.harryCtrlScript_2;
				if (h != null && h.currentCombo >= 3) { Press(winner == 1 ? KeyCode.W : KeyCode.UpArrow); presses++; }
				if (lm.allHarryCtrlScripts.Any(x => x.fsmManager.currentState is State_Harry_isDead)) { res = "DEAD"; last = Dump(); break; }
				last = Dump();
				if (StateOf("_UIManager") == "State_GUI_showingWinEndScreenMulti") { res = "END " + UIManager.Instance.endPauseScoreText.text; break; }
			}
			EngineHost.KeyUp(KeyCode.LeftShift);
			EngineHost.KeyUp(KeyCode.LeftControl);
			o.WriteLine("seed " + seed + " winner " + winner + " -> " + res + " presses=" + presses + " " + last);
		}
	}
}
