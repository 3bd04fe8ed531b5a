// The host's part: loads the battle "scene" (creates the Battle object), runs the engine stand-in,
// presses the player's buttons from its arguments and prints both boards.
// Usage: SEED [fire:X,Y | item:ID:X,Y | ad | interstitial]...
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		UnityEngine.Random.InitState (int.Parse (args [0]));
		Battle battle = new GameObject ("Battle").AddComponent<Battle> ();
		for (int i = 1; i < args.Length; i++) {
			string[] move = args [i].Split (':');
			if (move [0] == "ad") {
				rewardBasedVideoCompoent.InterstitialAd.RequestRewardBasedVideo ();
				rewardBasedVideoCompoent.InterstitialAd.ShowInterstitial ();
			} else if (move [0] == "interstitial") {
				InterstitialAdCompoement.InterstitialAd.RequestInterstitial ();
				InterstitialAdCompoement.InterstitialAd.ShowInterstitial ();
			} else {
				WaitForPlayer (battle);
				if (battle.IsOver) {
					continue;
				}
				string[] cell = move [move.Length - 1].Split (',');
				GameVector2 pos = new GameVector2 (int.Parse (cell [0]), int.Parse (cell [1]));
				Console.WriteLine ("> " + args [i]);
				if (move [0] == "fire") {
					battle.DamageBlock (battle.e_GameMap, pos);
				} else {
					battle.SkillRelease (battle.e_GameMap, GameData.DataManger.GetItemData (int.Parse (move [1])), pos, new List<GameVector2> ());
				}
			}
			Simulation.Step ();
		}
		WaitForPlayer (battle);
		Print ("Player", battle.m_GameMap, true);
		Print ("Enemy", battle.e_GameMap, false);
		int money;
		GameStats.Instance.StateValues.TryGetValue (GameStats.E_Stats.IN_Money, out money);
		Console.WriteLine ("Money: " + money);
		foreach (KeyValuePair<string, int> achievement in GameStats.Instance.Achievements) {
			Console.WriteLine (achievement.Key + ": " + achievement.Value);
		}
	}

	// Runs the engine until the battle waits for the player or is over, 600 simulated seconds at most.
	static void WaitForPlayer(Battle battle)
	{
		for (int step = 0; step < 30000 && !battle.WaitingForPlayer && !battle.IsOver; step++) {
			Simulation.Step ();
		}
	}

	// . never fired at, o miss, X hit, # an intact ship part (shown on the player's own board).
	static void Print(string title, GameMap map, bool showShips)
	{
		Console.WriteLine (title + " board (X across, Y down):");
		for (int y = 0; y < 10; y++) {
			string line = y + " ";
			for (int x = 0; x < 10; x++) {
				GameVector2 pos = new GameVector2 (x, y);
				GameEnumDefine.E_MapGridType block = map.Blocks [x, y];
				line += block == GameEnumDefine.E_MapGridType.Hit ? 'X' : block == GameEnumDefine.E_MapGridType.Miss ? 'o' : showShips && map.CheackPosDamage (pos) ? '#' : '.';
			}
			Console.WriteLine (line);
		}
	}
}
