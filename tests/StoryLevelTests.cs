using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StoryLevelTests : GameTest
{
	readonly ITestOutputHelper o;
	public StoryLevelTests(ITestOutputHelper o) { this.o = o; }

	void Intro()
	{
		for (int i = 0; i < 40 && StateOf("_UIManager") != "State_GUI_updateGUI"; i++) { Press(KeyCode.Return); Run(0.5f); }
	}

	[Fact]
	public void Probe()
	{
		StartGame("level_01");
		Intro();
		var h = GameObject.Find("Harry").GetComponent<HarryController>();
		EngineHost.KeyDown(KeyCode.RightShift);
		for (int i = 0; i < 60; i++)
		{
			Run(1f);
			int enemies = EngineHost.AllObjects.Count(g => g.activeInHierarchy && g.GetComponent<EnemyMain_Settings_Base>() != null);
			o.WriteLine($"t={Time.time:0.0} x={h.transform.position.x:0} harry={StateOf("Harry")} gui={StateOf("_UIManager")} lvl={StateOf("_LevelManager")} enemies={enemies} wave={WaveManager.Instance?.currentWaveIndex}/{WaveManager.Instance?.currentSubWaveIndex} last={WaveManager.Instance?.lastWaveSpawned} score={h.currentLevelScore} money={h.currentLevelMoney} combo={h.currentCombo} killed={h.enemiesKilled} lt={LevelManager.Instance?.currentLevelTime:0.0}");
			foreach (var g in EngineHost.AllObjects.Where(g => g.activeInHierarchy && (g.GetComponent<EnemyMain_Settings_Base>() != null || g.tag == "bullet" || g.tag == "enemy")).Where(g => g.tag != "bullet").Take(8))
				o.WriteLine($"   {g.name} tag={g.tag} pos={g.transform.position} st={g.GetComponentInChildren<FSM_StateManager>()?.currentState?.GetType().Name} in={g.GetComponent<EnemyMain_Settings_Base>()?.isInsidePortal} b={g.GetComponent<Collider>()?.bounds.size}");
			foreach (var p in LevelManager.Instance.allPortalScripts) o.WriteLine($"   P {p.name} open={p.portalIsOpen} trig={p.openPortalTrigger.GetComponent<Collider>().enabled} {p.openPortalTrigger.GetComponent<Collider>().bounds.center} {p.openPortalTrigger.GetComponent<Collider>().bounds.size}");
			if (i > 12) break;
		}
	}
}
