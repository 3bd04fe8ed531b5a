/*
 * Pins down GameVector2's geometry on a 10 by 10 board. The neighbour lists are clipped at the
 * edges and skip cells already in the list. Ship cells are counted from a head cell along a
 * direction. The tests also cover the border check, adjacency within a range and the value
 * equality that list lookups rely on.
 */
using System.Collections.Generic;
using Xunit;

public class GameVector2Tests
{
	[Fact]
	public void NeighboursOfACornerStayOnTheBoardAndAreNotListedTwice()
	{
		List<GameVector2> eight = new List<GameVector2>();
		new GameVector2(0, 0).getGroundVector_Eight(ref eight);
		Assert.Equal(new[] { new GameVector2(1, 0), new GameVector2(1, 1), new GameVector2(0, 1) }, eight);

		// The list is seeded with (8,9), so the four neighbours of corner (9,9) add only (9,8) and
		// do not repeat (8,9).
		List<GameVector2> four = new List<GameVector2> { new GameVector2(8, 9) };
		new GameVector2(9, 9).getGroundVector_Four(ref four);
		Assert.Equal(new[] { new GameVector2(8, 9), new GameVector2(9, 8) }, four);
	}

	[Fact]
	public void ShipCellsRunFromTheHeadAlongTheDirection()
	{
		// A length-5 ship centred on (5,5) facing Left has its head at (3,5). Index 4 from that
		// head is (7,5), so for Left the cells run towards larger x; for Up, index 2 from (3,3) is
		// (3,1).
		GameVector2 head = GameVector2.GetHeadPos(new GameVector2(5, 5), 5, Direction.Left);
		Assert.Equal(new GameVector2(3, 5), head);
		Assert.Equal(new GameVector2(7, 5), GameVector2.GetBodyPos(head, 4, Direction.Left));
		Assert.Equal(new GameVector2(3, 1), GameVector2.GetBodyPos(new GameVector2(3, 3), 2, Direction.Up));
	}

	[Fact]
	public void BorderGroundAndEqualityAtTheirEdges()
	{
		Assert.False(GameVector2.CheackBorder(new GameVector2(0, 9)));
		Assert.True(GameVector2.CheackBorder(new GameVector2(-1, 0)));
		Assert.True(GameVector2.CheackBorder(new GameVector2(0, 10)));

		Assert.True(GameVector2.CheackGround(new GameVector2(5, 5), new GameVector2(6, 4)));
		Assert.False(GameVector2.CheackGround(new GameVector2(5, 5), new GameVector2(7, 5)));
		// The third argument widens the reach, so (7,5), two cells from (5,5), counts at range 2
		// but not at the default range.
		Assert.True(GameVector2.CheackGround(new GameVector2(5, 5), new GameVector2(7, 5), 2));

		List<GameVector2> cells = new List<GameVector2> { new GameVector2(2, 3) };
		Assert.Contains(new GameVector2(2, 3), cells);
		Assert.DoesNotContain(new GameVector2(3, 2), cells);
	}
}
