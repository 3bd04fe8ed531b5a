using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests do as the host does: load a battle, run the engine, read the boards.
/// </summary>
static class Play
{
	public static Battle Start()
	{
		Simulation.ClearScene();
		UnityEngine.Random.InitState(7);
		Battle battle = new GameObject("Battle").AddComponent<Battle>();
		Simulation.Step();
		return battle;
	}

	public static void RunUntil(Func<bool> done)
	{
		for (int step = 0; step < 3000 && !done(); step++)
			Simulation.Step();
		Assert.True(done());
	}

	// Until the move under way has ended: the player moves again, or the turn has passed.
	public static void RunMove(Battle battle)
	{
		RunUntil(() => battle.WaitingForPlayer || !battle.PlayerTurn);
	}

	public static bool Release(Battle battle, GameMap target, int id, int x, int y, params GameVector2[] preset)
	{
		return battle.SkillRelease(target, GameData.DataManger.GetItemData(id), new GameVector2(x, y), new List<GameVector2>(preset));
	}

	public static List<GameVector2> Cells(Predicate<GameVector2> where)
	{
		List<GameVector2> cells = new List<GameVector2>();
		for (int x = 0; x < 10; x++)
			for (int y = 0; y < 10; y++)
				if (where(new GameVector2(x, y)))
					cells.Add(new GameVector2(x, y));
		return cells;
	}

	public static List<GameVector2> Fired(GameMap map)
	{
		return Cells(pos => map.Blocks[pos.X, pos.Y] != GameEnumDefine.E_MapGridType.None);
	}

	public static List<GameVector2> Ships(GameMap map)
	{
		return Cells(map.CheackPosDamage);
	}

	public static List<GameVector2> Water(GameMap map)
	{
		return Cells(pos => map.Blocks[pos.X, pos.Y] == GameEnumDefine.E_MapGridType.None && !map.CheackPosDamage(pos));
	}

	public static int Achievement(string id)
	{
		int progress;
		GameStats.Instance.Achievements.TryGetValue(id, out progress);
		return progress;
	}
}
