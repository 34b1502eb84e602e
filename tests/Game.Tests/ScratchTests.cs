using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchTests
{
	readonly ITestOutputHelper output;
	public ScratchTests(ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void Dbg()
	{
		Boot.Start();
		BattleTests.Stage(1, GameSystem.Difficult.Easy);
		PlayerBase first = GameSystem.instance.players[0];
		BattleTests.Tap("player1");
		output.WriteLine("st " + first.currentStatus + " stop " + GameSystem.instance.stop);
		Engine.Run(0.5f);
		BattleTests.Tap("player1");
		output.WriteLine("st " + first.currentStatus + " range " + first.AttacRangeSprite.gameObject.activeSelf + " " + first.moveAnimationFlag);
		foreach (var e in Engine.Exceptions) output.WriteLine(e.ToString());
	}

	[Fact]
	public void Scratch()
	{
		Boot.Start();
		UnityEngine.Random.InitState(1);
		WorldManager.SetStageNumber(int.Parse(Environment.GetEnvironmentVariable("STAGE") ?? "1"));
		GameSystem.difficult = GameSystem.Difficult.Easy;
		if (Environment.GetEnvironmentVariable("LEVEL") != null) foreach (Tbl_User_Unit u in SaveData.instance.oRMAccess.GetDeckUnit()) { u.unit_level = int.Parse(Environment.GetEnvironmentVariable("LEVEL")); SaveData.instance.oRMAccess.UpdateDataUnit(u); }
		Boot.Load("Stage");
		Engine.Run(3.5f);
		GameSystem g = GameSystem.instance;
		for (int i = 1; i <= 5; i++) Engine.Find("player" + i).SendMessage("OnClick");
		for (int t = 0; t < 240; t++)
		{
			Engine.Run(1f);
			string s = "t=" + t + " total=" + g.totalenemy + " def=" + g.defenceNumber + " | ";
			foreach (PlayerBase p in g.players) s += p.name + "(" + p.line + " st" + p.currentStatus + " y" + p.transform.localPosition.y.ToString("0") + " hp" + p.hitPoint + (p.deathFlag ? " D" : "") + ") ";
			s += "| ";
			foreach (EnemyBase e in Engine.All.Select(o => o.GetComponent<EnemyBase>()).Where(e => e != null && e.gameObject.activeInHierarchy)) s += e.name + "(" + e.line + " y" + e.transform.localPosition.y.ToString("0") + " hp" + e.hitPoint + ") ";
			output.WriteLine(s);
			if (g.resultWindow.gameObject.activeSelf) break;
			if (g.continueWindow.gameObject.activeSelf) { output.WriteLine("CONTINUE"); SaveData.instance.data.continuePoint = 1; Engine.Find("continueButton").SendMessage("OnClick"); }
		}
		foreach (var e in Engine.Exceptions) output.WriteLine(e.ToString());
	}
}
