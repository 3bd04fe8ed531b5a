/*
 * Artillery salvo that attacks as soon as it is released. ReleaseItem picks the target cells and
 * calls Attack, which places an invisible trigger cube on each cell and asks Battle to fire a
 * shell at it. Each cube's callback damages its cell. After every target has reported, the
 * combined result goes to Battle.NextStep.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class item_Salvo : MonoBehaviour, IIteamBase
{
	protected List<GameVector2> targets;

	protected ItemData mData;

	protected GameVector2 mTargetPos;

	protected GameMap AttackMap;
		

	public bool ReleaseItem (ItemData item, GameVector2 vector, GameMap targetmap, List<GameVector2> Attpos)
	{
		this.mData = item;
		this.mTargetPos = vector;
		this.AttackMap = targetmap;

		if (Attpos.Count > 0) {
			this.targets = Attpos;
		} else {
			// GetGrounds builds the cells from vector and the item's row and column, and a null
			// result cancels the release.
			this.targets = GameMap.GetGrounds (vector, item.row, item.column);
			if (this.targets == null) {
				GameObject.Destroy (this.gameObject);
				return false;
			}
		}
		this.Attack ();
		return true;
	}

	//死亡控制
	bool _Destroy = false;

	void Attack()
	{
		if (_Destroy)
		{
			return;
		}

		bool Attacked = false;
		int	HitCount = targets.Count;
		foreach (var item in targets) {
			Vector3 targetPos = this.AttackMap.Grid2World (item);
			GameObject col = GameObject.CreatePrimitive (PrimitiveType.Cube);
			col.transform.position = targetPos;
			col.layer = LayerMask.NameToLayer ("Block");
			col.transform.localScale = new Vector3 (10, 4, 10);
			col.GetComponent<MeshRenderer> ().enabled = false;
			// Every callback shares HitCount and Attacked, so the turn ends only after one report
			// per target. A kill on any cell makes Attacked true.
			col.AddComponent<BulletCollider> ().Init (item,(pos)=>{
				bool kill;
				if (AttackMap.DamageBlock (pos,out kill,false))
				{
					Attacked |= kill;
				}
				HitCount --;
				if (HitCount <= 0){
					Battle.Instance.NextStep(!Attacked);
					GameObject.Destroy (gameObject,3.0f);
				}
			});

			// With int arguments, Random.Range returns a whole offset from 0 to 119 along the
			// origin's right axis.
			Vector3 startPos = AttackMap.m_Desc.m_Origin.position + AttackMap.m_Desc.m_Origin.forward * 300
				+ AttackMap.m_Desc.m_Origin.right * UnityEngine.Random.Range (0, 120);			
			Battle.Instance.OpenFire (targetPos, startPos);
		}

	}

	void CheackDamage()
	{
	}



	public bool ItemTrigger ()
	{
		Debug.Log ("No use On this fighter");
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
		return this.mTargetPos;
	}

	public void TackDamage ()
	{
		GameObject.Destroy (gameObject,1.0f);
		Battle.Instance.NextStep (false);
	}

	public bool IsDestroy ()
	{
		return _Destroy;
	}

	public void CheckAttackPos (ref List<GameVector2> AttackPos)
	{
		// This relies on targets having been set by ReleaseItem. Cells already listed are not
		// added again.
		foreach (var item in targets) {
			if (!AttackPos.Contains (item))
				AttackPos.Add (item);
		}
	}
}
