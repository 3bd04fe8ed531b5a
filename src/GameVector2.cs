/*
 * Integer cell coordinate for a board whose valid cells run from 0 to 9 on both axes, as
 * CheackBorder defines. It supplies neighbour collection, stepping along a Direction, a distance
 * test and a bounds test. Equality, hashing and the operators all work on X and Y, so
 * List.Contains treats two instances with equal fields as the same cell. The operators return new
 * instances and leave their operands unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameVector2
{
	/// <summary>
	/// This is one shared instance with public fields, so writing to X or Y changes zero for every
	/// caller.
	/// </summary>
	public static GameVector2 zero = new GameVector2(0,0);

	public int X;
	public int Y;
	public GameVector2 (int x, int y)
	{
		this.X = x;
		this.Y = y;
	}

	public void getGroundVector_Eight(ref List<GameVector2> grounds)
	{
		GameVector2 pos0 = new GameVector2 (this.X -1, this.Y);
		GameVector2 pos1 = new GameVector2 (this.X +1, this.Y);
		GameVector2 pos2 = new GameVector2 (this.X - 1, this.Y - 1);
		GameVector2 pos3 = new GameVector2 (this.X + 1, this.Y - 1);
		GameVector2 pos4 = new GameVector2 (this.X - 1, this.Y + 1);
		GameVector2 pos5 = new GameVector2 (this.X + 1, this.Y + 1);
		GameVector2 pos6 = new GameVector2 (this.X, this.Y + 1);
		GameVector2 pos7 = new GameVector2 (this.X, this.Y - 1);

		// A neighbour is added only if it is on the board and not already listed; Contains uses
		// Equals, so cells collected by earlier calls are skipped.
		if (!CheackBorder (pos0) && !grounds.Contains(pos0))
		{
			grounds.Add (pos0);
		}
		if (!CheackBorder (pos1) && !grounds.Contains(pos1))
		{
			grounds.Add (pos1);
		}
		if (!CheackBorder (pos2) && !grounds.Contains(pos2))
		{
			grounds.Add (pos2);
		}
		if (!CheackBorder (pos3) && !grounds.Contains(pos3))
		{
			grounds.Add (pos3);
		}
		if (!CheackBorder (pos4) && !grounds.Contains(pos4))
		{
			grounds.Add (pos4);
		}
		if (!CheackBorder (pos5) && !grounds.Contains(pos5))
		{
			grounds.Add (pos5);
		}
		if (!CheackBorder (pos6) && !grounds.Contains(pos6))
		{
			grounds.Add (pos6);	
		}
		if (!CheackBorder (pos7) && !grounds.Contains(pos7))
		{
			grounds.Add (pos7);
		}
	}

	public void getGroundVector_Four(ref List<GameVector2> grounds)
	{
		GameVector2 pos0 = new GameVector2 (this.X -1, this.Y);
		GameVector2 pos1 = new GameVector2 (this.X +1, this.Y);
		GameVector2 pos6 = new GameVector2 (this.X, this.Y + 1);
		GameVector2 pos7 = new GameVector2 (this.X, this.Y - 1);
		if (!CheackBorder (pos0) && !grounds.Contains(pos0))
		{
			grounds.Add (pos0);
		}
		if (!CheackBorder (pos1) && !grounds.Contains(pos1))
		{
			grounds.Add (pos1);
		}
		if (!CheackBorder (pos6) && !grounds.Contains(pos6))
		{
			grounds.Add (pos6);	
		}
		if (!CheackBorder (pos7) && !grounds.Contains(pos7))
		{
			grounds.Add (pos7);
		}
	}

    public static GameVector2 GetBodyPos(GameVector2 StartPoint, int num, Direction dir)
	{
		// Left steps toward +X and Up toward -Y, so start (5,5) with num 2 and Left gives (7,5).
		// The operators build a new object, so the caller's StartPoint is untouched.
		switch (dir) {
		case Direction.Left:
			StartPoint += new GameVector2 (1, 0) * num;
			break;
		case Direction.Right:
			StartPoint += new GameVector2 (-1, 0) * num;
			break;
		case Direction.Down:
			StartPoint += new GameVector2 (0, 1) * num;
			break;
		case Direction.Up:
			StartPoint += new GameVector2 (0, -1) * num;
			break;
		}
		return StartPoint;
	}

    public static GameVector2 GetHeadPos(GameVector2 MidPos, int Length, Direction dir)
	{
		// The cast truncates, so Length 5 and Length 4 both give 2. From mid (4,4) facing Left the
		// head is at (2,4), the opposite side from GetBodyPos's Left step.
		int distence = (int)(Length * 0.5f);
		switch (dir) {
		case Direction.Left:
			MidPos -= new GameVector2 (1, 0) * distence;
			break;
		case Direction.Right:
			MidPos -= new GameVector2 (-1, 0) * distence;
			break;
		case Direction.Up:
			MidPos -= new GameVector2 (0, 1) * distence;
			break;
		case Direction.Down:
			MidPos -= new GameVector2 (0, -1) * distence;
			break;
		}
		return MidPos;
	}

    public static bool CheackGround(GameVector2 mid, GameVector2 pos, int Distence = 1)
	{
		// This is a square-distance test. With mid (3,3) and Distence 1, pos (4,4) passes but pos
		// (4,5) fails because the Y gap is 2.
		if (Mathf.Abs(mid.X - pos.X) > Distence || Mathf.Abs(mid.Y - pos.Y) > Distence)
		{
			return false;
		}
		return true;
	}

	public static bool CheackBorder(GameVector2 pos)
	{
		if (pos.X >= 10 || pos.Y >= 10 || pos.X < 0 || pos.Y < 0)
			return true;
		return false;
	}

	public override string ToString() {
		return " ( " + X + " :" + Y + " )";
	}

	public override bool Equals(object obj) {
		return this == (GameVector2)obj;
	}

	public override int GetHashCode() {
		// On-board cells all get distinct hashes, for example (3,7) gives 300007, and equal cells
		// always hash alike.
		return X * 100000 + Y;
	}

	public static GameVector2 operator + (GameVector2 A, GameVector2 B)
	{
		return new GameVector2(A.X + B.X, A.Y +B.Y);
	}

	public static GameVector2 operator - (GameVector2 A, GameVector2 B)
	{
		return new GameVector2(A.X - B.X, A.Y -B.Y);
	}


	public static GameVector2 operator *(GameVector2 A, int v)
	{
		return new GameVector2 (A.X * v, A.Y * v);
	}

	public static bool operator ==(GameVector2 lhs, GameVector2 rhs)
	{
		// This compares fields, not references. Both operands are dereferenced, so neither may be
		// null.
		return lhs.X == rhs.X && lhs.Y == rhs.Y;
	}

	public static bool operator !=(GameVector2 lhs, GameVector2 rhs)
	{
		return lhs.X != rhs.X || lhs.Y != rhs.Y;
	}

}
