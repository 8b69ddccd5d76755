using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class MenuDebugTmp : GameTest
{
	readonly ITestOutputHelper o; public MenuDebugTmp(ITestOutputHelper o) { this.o = o; }
	void S(string tag) { foreach (string l in Scenes.Show().Split('\n')) if (l.StartsWith("fsm") || l.StartsWith("selected") || l.Contains("healthTank")) o.WriteLine(tag + " " + l); }
	[Fact]
	public void Dbg()
	{
		StartGame(); Run(1.2f); S("portal");
		Press(KeyCode.Return); Run(1f); S("type");
		Press(KeyCode.Return); Run(1.5f); S("hub");
		Press(KeyCode.RightArrow); S("r1"); Press(KeyCode.RightArrow); S("r2"); Press(KeyCode.Return); Run(0.5f); S("ret");
	}
}
