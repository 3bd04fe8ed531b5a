/*
 * Placed mine that ReleaseItem fills with its data, cell and target map; CreatObj then spawns its
 * model and ItemTrigger consumes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_Mine : IIteamBase
{
	protected GameObject m_Obj;

	protected ItemData mData;

	protected GameVector2 mPos;

	protected GameMap AttackMap;

	public bool ReleaseItem (ItemData item, GameVector2 vector, GameMap targetmap, List<GameVector2> Attpos)
	{
		this.mData = item;
		this.mPos = vector;
		this.AttackMap = targetmap;
		return true;
	}

	public void CreatObj (Vector3 pos, Quaternion qu)
	{
		// Call this after ReleaseItem, because the prefab is looked up by mData.id.
		this.m_Obj = (GameObject)GameObject.Instantiate (GameData.DataManger.GetItemObj (this.mData.id), pos, qu);
	}

	public bool ItemTrigger ()
	{
		// TackDamage delays the model's removal by one second, so m_Obj can still position the
		// explosion below.
		this.TackDamage ();
		bool isKill;
		// X is mirrored across the board, so a mine at (2,5) damages (7,5).
		this.AttackMap.DamageBlock (new GameVector2 (9-mPos.X, mPos.Y), out isKill, false);
		if (m_Obj != null) {
			GameObject effect = (GameObject)GameObject.Instantiate (Resources.Load ("Effects/KBaozha"), m_Obj.transform.position, m_Obj.transform.rotation);
			GameObject.Destroy (effect, 3f);
		}
		return true;
	}

	public bool PutOnMap ()
	{
		return true;
	}

	public bool CheackItemPos (GameVector2 cheackPos)
	{
		return cheackPos == this.mPos;
	}

	public GameVector2 GetItemPos ()
	{
		return this.mPos;
	}

	bool _Destroy = false;

	public void TackDamage ()
	{
		_Destroy = true;
		if (this.m_Obj != null) {
			GameObject.Destroy (this.m_Obj, 1f);
		}
	}

	public bool IsDestroy ()
	{
		return this._Destroy;
	}

	public void CheckAttackPos (ref List<GameVector2> AttackPos)
	{
	}
}
