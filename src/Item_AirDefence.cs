using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The air defence (2008), placed at a column of its owner's board. A shot never triggers it; an
/// enemy plane's CheackDamage finds it, and its model appears only when it fires (AirdefenceMono).
/// </summary>
public class Item_AirDefence : IIteamBase
{
	protected GameVector2 mPos;

	bool _Destroy = false;

	public bool ReleaseItem (ItemData item, GameVector2 vector, GameMap targetmap, List<GameVector2> Attpos)
	{
		this.mPos = vector;
		return true;
	}

	public bool ItemTrigger ()
	{
		return false;
	}

	public bool PutOnMap ()
	{
		return false;
	}

	public bool CheackItemPos (GameVector2 cheackPos)
	{
		return false;
	}

	public GameVector2 GetItemPos ()
	{
		return this.mPos;
	}

	public void TackDamage ()
	{
		_Destroy = true;
	}

	public bool IsDestroy ()
	{
		return this._Destroy;
	}

	public void CheckAttackPos (ref List<GameVector2> AttackPos)
	{
	}
}

/// <summary>
/// The air defence gun: fires a shell at the plane over the target cell, then is removed.
/// </summary>
public class AirdefenceMono : MonoBehaviour
{
	public void SetDefence(GameVector2 targetPos, GameMap map)
	{
		Battle.Instance.OpenFire (map.Grid2World (targetPos) + map.m_Desc.m_Origin.up * 20, transform.position);
		Destroy (gameObject, 3f);
	}
}
