/*
 * Tests each releasable item, picked by id, on a fresh seeded battle. Play.Release hands the
 * item's data, the target cell and any preset cells to Battle.SkillRelease. The test then runs the
 * simulation until the move ends and compares the struck cells with cells computed from the board
 * through Play.Cells, Ships and Water. A refused release returns false and leaves the player
 * waiting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ItemTests
{
	[Fact]
	public void SalvoShellsStrikeThreeCellsInARowAndKeepTheTurnOnlyOnAHit()
	{
		Battle battle = Play.Start();
		GameMap map = battle.e_GameMap;
		GameVector2 ship = Play.Ships(map)[0];
		Assert.True(Play.Release(battle, map, 2001, ship.X, ship.Y));
		// The shells land later, while the simulation runs, so right after release nothing has
		// been struck.
		Assert.Empty(Play.Fired(map));
		Play.RunMove(battle);
		// The strike covers row ship.Y from x−1 to x+1, and Cells drops any column outside 0..9.
		// For example, a ship cell at (0,3) gives only (0,3) and (1,3).
		Assert.Equal(Play.Cells(pos => pos.Y == ship.Y && System.Math.Abs(pos.X - ship.X) <= 1), Play.Fired(map));
		Assert.True(battle.PlayerTurn);

		List<GameVector2> water = Play.Water(map);
		// The centre is a water cell with water on both sides, so all three shells miss and the
		// turn passes.
		GameVector2 centre = water.Find(pos => water.Contains(pos + new GameVector2(1, 0)) && water.Contains(pos - new GameVector2(1, 0)));
		Assert.True(Play.Release(battle, map, 2001, centre.X, centre.Y));
		Play.RunMove(battle);
		Assert.False(battle.PlayerTurn);
		Assert.Equal(40, battle.GameStatis.BattleStatis[0].EnergyCost);
	}

	[Fact]
	public void RadarFiresNothingCountsTheShipPartsItFindsAndIsRefusedOffTheBoard()
	{
		Battle battle = Play.Start();
		GameMap map = battle.e_GameMap;
		// Column 10 is off the board, so the radar is refused and the player keeps the move.
		Assert.False(Play.Release(battle, map, 2002, 10, 3));
		Assert.True(battle.WaitingForPlayer);

		// A ship's first cell: the 3x3 block round it holds at least two of its parts.
		GameVector2 centre = Play.Ships(map)[0];
		int before = Play.Achievement("ACHIEVEMENT_ID_1");
		Assert.True(Play.Release(battle, map, 2002, centre.X, centre.Y));
		Play.RunMove(battle);
		Assert.False(battle.PlayerTurn);
		Assert.Empty(Play.Fired(map));
		// The radar fires nothing but advances this achievement by one.
		Assert.Equal(before + 1, Play.Achievement("ACHIEVEMENT_ID_1"));
	}

	[Fact]
	public void SubmarineTorpedoesRunAlongTheRowBelowAndItIsRefusedOnTheFirstRow()
	{
		Battle battle = Play.Start();
		GameMap map = battle.e_GameMap;
		// On row 0 there is no row below to run along, so the release is refused; from target row
		// 5 the torpedoes all fall on row 4.
		Assert.False(Play.Release(battle, map, 2003, 5, 0));
		Assert.True(Play.Release(battle, map, 2003, 5, 5));
		Play.RunMove(battle);
		Assert.NotEmpty(Play.Fired(map));
		Assert.All(Play.Fired(map), pos => Assert.Equal(4, pos.Y));
	}

	[Fact]
	public void EnemyMineNextToTheTargetSinksTheSubmarine()
	{
		Battle battle = Play.Start();
		// The enemy's mine, on its own board: the board under attack is the player's.
		Assert.True(Play.Release(battle, battle.m_GameMap, 2004, 5, 6));
		Assert.True(Play.Release(battle, battle.e_GameMap, 2003, 5, 5));
		// 1.5 s is 75 steps of 0.02 s. By then the mine has sunk the submarine, so no cell is
		// struck and no item is left on e_GameMap.
		Simulation.Advance(1.5f);
		Assert.Empty(Play.Fired(battle.e_GameMap));
		Assert.Empty(battle.e_GameMap.m_MapItem);
	}

	[Fact]
	public void MineStrikesTheOtherBoardAtItsMirrorCell()
	{
		Battle battle = Play.Start();
		Assert.True(Play.Release(battle, battle.e_GameMap, 2004, 2, 4));
		battle.DamageBlock(battle.m_GameMap, new GameVector2(2, 4));
		// The mirror keeps y and maps x to 9 − x, so the hit at (2,4) strikes (7,4).
		Assert.Equal(new[] { new GameVector2(7, 4) }, Play.Fired(battle.e_GameMap));
	}

	[Fact]
	public void TorpedoPlaneRunsUpItsColumnToTheFirstShip()
	{
		Battle battle = Play.Start();
		GameMap map = battle.e_GameMap;
		List<GameVector2> path = new List<GameVector2>();
		// Builds the expected path from (2,2) towards larger y and stops after the first ship cell
		// or at row 9. For example, a ship at (2,5) gives (2,2), (2,3), (2,4) and (2,5).
		for (int y = 2; y < 10 && (path.Count == 0 || !map.CheackPosDamage(path[path.Count - 1])); y++)
			path.Add(new GameVector2(2, y));
		int before = Play.Achievement("ACHIEVEMENT_ID_6");
		Assert.True(Play.Release(battle, map, 2005, 2, 2));
		Play.RunMove(battle);
		Assert.Equal(path, Play.Fired(map));
		Assert.Equal(before + 1, Play.Achievement("ACHIEVEMENT_ID_6"));
	}

	[Fact]
	public void NuclearPlaneStrikesTheBlockAtOnceAndTheTurnFollowsLater()
	{
		Battle battle = Play.Start();
		GameMap map = battle.e_GameMap;
		int before = Play.Achievement("ACHIEVEMENT_ID_2");
		Assert.True(Play.Release(battle, map, 2006, 5, 5));
		// 2.1 s is 105 steps. The block struck is every cell CheackGround counts as touching
		// (5,5), the 3x3 square including the diagonals; the turn is still the player's but not
		// yet waiting.
		Simulation.Advance(2.1f);
		Assert.Equal(Play.Cells(pos => GameVector2.CheackGround(new GameVector2(5, 5), pos)), Play.Fired(map));
		Assert.True(battle.PlayerTurn && !battle.WaitingForPlayer);
		Simulation.Advance(3f);
		Assert.True(battle.WaitingForPlayer || !battle.PlayerTurn);
		Assert.Equal(before + 1, Play.Achievement("ACHIEVEMENT_ID_2"));
	}

	[Fact]
	public void AirDefenceShootsDownAnEnemyPlaneOverItsColumnOrTheNext()
	{
		Battle battle = Play.Start();
		// Air defences go on columns 4 and 0 of the player's side.
		Assert.True(Play.Release(battle, battle.e_GameMap, 2008, 4, 0));
		Assert.True(Play.Release(battle, battle.e_GameMap, 2008, 0, 0));
		int before = Play.Achievement("ACHIEVEMENT_ID_4");

		// A torpedo plane covers its own column; a nuclear plane one more on each side.
		Assert.True(Play.Release(battle, battle.m_GameMap, 2005, 6, 3));
		Simulation.Advance(1.1f);
		// The torpedo plane over column 6 meets neither defence, since these cover 4–5 and 0–1, so
		// it survives.
		Assert.Equal(2, battle.m_GameMap.m_MapItem.Count);

		Assert.True(Play.Release(battle, battle.m_GameMap, 2006, 6, 3));
		Assert.True(Play.Release(battle, battle.m_GameMap, 2005, 1, 3));
		Simulation.Advance(1.1f);
		// The nuclear plane at 6 spans 5–7 and meets the defence covering 4–5 at column 5. The
		// torpedo plane at column 1 meets the one covering 0–1, so both are downed and the
		// achievement rises by 2.
		Assert.Empty(battle.m_GameMap.m_MapItem);
		Assert.Equal(before + 2, Play.Achievement("ACHIEVEMENT_ID_4"));
	}

	[Fact]
	public void PresetCellsAreStruckAndReported()
	{
		Battle battle = Play.Start();
		GameMap map = battle.e_GameMap;
		GameVector2[] preset = { new GameVector2(1, 1), new GameVector2(8, 8) };
		// With preset cells given, the salvo strikes exactly those and ignores the (0,0) target.
		Assert.True(Play.Release(battle, map, 2001, 0, 0, preset));
		Play.RunMove(battle);
		Assert.Equal(preset, Play.Fired(map));

		GameObject plane = GameObject.Instantiate(GameData.DataManger.GetItemObj(2006), new Vector3(0, 0, 0), Quaternion.identity);
		IIteamBase nuclear = plane.GetComponent<IIteamBase>();
		nuclear.ReleaseItem(GameData.DataManger.GetItemData(2006), new GameVector2(5, 5), map, new List<GameVector2>(preset));
		List<GameVector2> reported = new List<GameVector2> { new GameVector2(8, 8) };
		nuclear.CheckAttackPos(ref reported);
		// CheckAttackPos appends preset cells that are not yet listed: (8,8) is already there, so
		// only (1,1) is added after it.
		Assert.Equal(new[] { new GameVector2(8, 8), new GameVector2(1, 1) }, reported);
	}
}
