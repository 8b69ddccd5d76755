using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class VersusDebugTmp2 : GameTest
{
	readonly ITestOutputHelper o;
	public VersusDebugTmp2(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void X()
	{
		StartGame(LevelScenes.Versus);
		for (int i = 0; i < 40; i++)
		{
			EngineHost.Step();
			var lm = LevelManager.Instance;
			if (lm.harryCtrlScript_2 != null) o.WriteLine(i + " P2 x=" + lm.harryCtrlScript_2.transform.position.x + " local=" + lm.harryCtrlScript_2.transform.localPosition.x + " st=" + lm.harryCtrlScript_2.fsmManager.currentState + " P1 x=" + lm.harryCtrlScript.transform.position.x);
		}
	}
}
