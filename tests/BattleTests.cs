/*
 * Checks the battle's turn rules and its computer opponent by driving Battle directly. Each test
 * starts a fresh, seeded scene through Play.Start, fires at cells found by reading the boards, and
 * steps the simulation until the state it waits for. The AI fires at m_GameMap, and the player
 * fires at e_GameMap.
 */
using System;
using UnityEngine;
using Xunit;

public class BattleTests
{
	[Fact]
	public void StartedBattleHasBothFleetsAndThePlayerMovesFirst()
	{
		Battle battle = Play.Start();
		Assert.Equal(17, Play.Ships(battle.m_GameMap).Count);
		Assert.Equal(17, Play.Ships(battle.e_GameMap).Count);
		Assert.True(battle.WaitingForPlayer && battle.PlayerTurn);
	}

	[Fact]
	public void HitKeepsTheTurnMissPassesItAndARepeatedOrOffBoardShotIsRefused()
	{
		Battle battle = Play.Start();
		battle.DamageBlock(battle.e_GameMap, Play.Ships(battle.e_GameMap)[0]);
		Assert.True(battle.WaitingForPlayer);
		// A hit cell drops out of Ships, which lists only cells CheackPosDamage still reports, so
		// 17 becomes 16.
		Assert.Equal(16, Play.Ships(battle.e_GameMap).Count);

		GameVector2 water = Play.Water(battle.e_GameMap)[0];
		battle.DamageBlock(battle.e_GameMap, water);
		Assert.False(battle.PlayerTurn);
		Play.RunUntil(() => battle.WaitingForPlayer);
		Assert.True(Play.Fired(battle.m_GameMap).Count > 0 || battle.GameStatis.BattleStatis[1].EnergyCost > 0);

		battle.DamageBlock(battle.e_GameMap, water);
		battle.DamageBlock(battle.e_GameMap, new GameVector2(10, 0));
		Assert.True(battle.WaitingForPlayer && battle.PlayerTurn);
		// Only the first hit and the first water shot are marked, 1 + 1 = 2; the repeated shot and
		// the off-board shot at x 10 change nothing and keep the player's turn.
		Assert.Equal(2, Play.Fired(battle.e_GameMap).Count);
	}

	[Fact]
	public void AiHuntsRoundAHitThatDidNotSink()
	{
		Battle battle = Play.Start();
		Assert.NotNull(AI.Instence);
		GameVector2 hit = Play.Ships(battle.m_GameMap)[0];
		bool kill;
		battle.m_GameMap.DamageBlock(hit, out kill, false);

		battle.DamageBlock(battle.e_GameMap, Play.Water(battle.e_GameMap)[0]);
		Play.RunUntil(() => Play.Fired(battle.m_GameMap).Count == 2);
		GameVector2 next = Play.Fired(battle.m_GameMap).Find(pos => pos != hit);
		// A Manhattan distance of 1 means an orthogonal neighbour: for a hit at (4,4), the next
		// shot lands on (3,4), (5,4), (4,3) or (4,5).
		Assert.Equal(1, Math.Abs(next.X - hit.X) + Math.Abs(next.Y - hit.Y));
	}

	[Fact]
	public void AiUsesOnlyItemsWithinItsEnergy()
	{
		Battle battle = Play.Start();
		battle.GameStatis.BattleStatis[1].EnergyCost = 60;
		battle.DamageBlock(battle.e_GameMap, Play.Water(battle.e_GameMap)[0]);
		AI.Instence.TryUseSkill();
		int spent = battle.GameStatis.BattleStatis[1].EnergyCost - 60;
		Assert.InRange(spent, 10, 39);
	}

	[Fact]
	public void SinkingTheLastShipEndsTheBattle()
	{
		Battle battle = Play.Start();
		foreach (GameVector2 ship in Play.Ships(battle.e_GameMap))
			battle.DamageBlock(battle.e_GameMap, ship);
		Assert.True(battle.IsOver);
		// Ten simulated seconds with no shot landing on the player's board show that the AI makes
		// no move once the battle is over.
		Simulation.Advance(10);
		Assert.Empty(Play.Fired(battle.m_GameMap));
		Assert.False(battle.WaitingForPlayer);
	}
}
