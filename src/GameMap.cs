using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One 10x10 board: what has been fired at, its ships and the items that its owner placed on it.
/// Cell (X, Y) lies X cells along the origin's right and Y cells along its forward, 10 units each.
/// </summary>
public class GameMap
{
	public class MapDesc
	{
		public Transform m_Origin;
	}

	public GameEnumDefine.E_MapGridType[,] Blocks = new GameEnumDefine.E_MapGridType[10, 10];

	/// <summary>
	/// Called on every hit of a ship part: (the ship is sunk, the cell).
	/// </summary>
	public Action<bool, GameVector2> HitCallBack;

	public List<IIteamBase> m_MapItem = new List<IIteamBase>();

	public MapDesc m_Desc = new MapDesc();

	protected List<List<GameVector2>> m_Ships = new List<List<GameVector2>>();

	public GameMap(string name, Vector3 origin)
	{
		m_Desc.m_Origin = new GameObject(name).transform;
		m_Desc.m_Origin.position = origin;
	}

	/// <summary>
	/// Puts a ship of that length at a random place and direction, on the board and clear of the
	/// other ships.
	/// </summary>
	public void PlaceShip(int length)
	{
		while (true) {
			GameVector2 mid = new GameVector2 (UnityEngine.Random.Range (0, 10), UnityEngine.Random.Range (0, 10));
			Direction dir = (Direction)UnityEngine.Random.Range (0, 4);
			GameVector2 head = GameVector2.GetHeadPos (mid, length, dir);
			List<GameVector2> ship = new List<GameVector2> ();
			for (int i = 0; i < length; i++) {
				ship.Add (GameVector2.GetBodyPos (head, i, dir));
			}
			if (ship.TrueForAll (pos => !GameVector2.CheackBorder (pos) && FindShip (pos) == null)) {
				m_Ships.Add (ship);
				return;
			}
		}
	}

	protected List<GameVector2> FindShip(GameVector2 pos)
	{
		return m_Ships.Find (ship => ship.Contains (pos));
	}

	protected bool IsSunk(List<GameVector2> ship)
	{
		return ship.TrueForAll (pos => Blocks [pos.X, pos.Y] == GameEnumDefine.E_MapGridType.Hit);
	}

	public bool IsAllSunk()
	{
		return m_Ships.TrueForAll (IsSunk);
	}

	public Vector3 Grid2World(GameVector2 pos)
	{
		return m_Desc.m_Origin.position + m_Desc.m_Origin.right * (pos.X * 10) + m_Desc.m_Origin.forward * (pos.Y * 10);
	}

	public GameVector2 World2Grid(Vector3 pos)
	{
		Vector3 local = pos - m_Desc.m_Origin.position;
		return new GameVector2 (Mathf.RoundToInt (Vector3.Dot (local, m_Desc.m_Origin.right) / 10), Mathf.RoundToInt (Vector3.Dot (local, m_Desc.m_Origin.forward) / 10));
	}

	/// <summary>
	/// Fires at a cell. A cell off the board or fired at before is refused (false, kill false).
	/// Otherwise the live items standing there are triggered, the cell is marked, and kill tells
	/// whether a ship part was hit.
	/// </summary>
	public bool DamageBlock(GameVector2 pos, out bool kill, bool showEffect)
	{
		kill = false;
		if (GameVector2.CheackBorder (pos) || Blocks [pos.X, pos.Y] != GameEnumDefine.E_MapGridType.None) {
			return false;
		}
		foreach (IIteamBase item in m_MapItem) {
			if (!item.IsDestroy () && item.CheackItemPos (pos)) {
				item.ItemTrigger ();
			}
		}
		List<GameVector2> ship = FindShip (pos);
		kill = ship != null;
		Blocks [pos.X, pos.Y] = kill ? GameEnumDefine.E_MapGridType.Hit : GameEnumDefine.E_MapGridType.Miss;
		if (kill) {
			if (HitCallBack != null) {
				HitCallBack (IsSunk (ship), pos);
			}
			if (showEffect) {
				GameObject effect = (GameObject)GameObject.Instantiate (Resources.Load ("Effects/KBaozha"), Grid2World (pos), m_Desc.m_Origin.rotation);
				GameObject.Destroy (effect, 3f);
			}
		}
		return true;
	}

	/// <summary>
	/// An intact ship part stands on the cell.
	/// </summary>
	public bool CheackPosDamage(GameVector2 pos)
	{
		return Blocks [pos.X, pos.Y] == GameEnumDefine.E_MapGridType.None && FindShip (pos) != null;
	}

	/// <summary>
	/// The row (along X) by column (along Y) block round the centre, cells off the board left out;
	/// an even size reaches one further up than down. Null when the centre is off the board.
	/// </summary>
	public static List<GameVector2> GetGrounds(GameVector2 centre, int row, int column)
	{
		if (GameVector2.CheackBorder (centre)) {
			return null;
		}
		List<GameVector2> grounds = new List<GameVector2> ();
		for (int x = centre.X - (row - 1) / 2; x <= centre.X + row / 2; x++) {
			for (int y = centre.Y - (column - 1) / 2; y <= centre.Y + column / 2; y++) {
				GameVector2 pos = new GameVector2 (x, y);
				if (!GameVector2.CheackBorder (pos)) {
					grounds.Add (pos);
				}
			}
		}
		return grounds;
	}

	public static List<GameVector2> GetItemGrounds(GameVector2 pos, ItemData item)
	{
		return GetGrounds (pos, item.row, item.column);
	}

	/// <summary>
	/// The inclusive X range {x - row / 2, x + row / 2}.
	/// </summary>
	public static int[] GetRange(int x, int row)
	{
		return new int[] { x - row / 2, x + row / 2 };
	}
}
