/*
 * Submarine attack. ReleaseItem records and validates the target. Attack first runs CheackDamage,
 * where an item placed in the same column can sink the submarine, then fires two torpedoes
 * sideways and ends the turn once both have reported.
 */
using UnityEngine;
using System.Collections.Generic;

public class item_Submarine : MonoBehaviour,IIteamBase
{
	public GameObject TorpedoObj;
	protected ItemData mData;

	protected GameVector2 mTargetPos;

	protected GameMap AttackMap;
	//死亡控制
	bool _Destroy= false;
	bool Attacked =false;
	int torpetoCount = 2;

	public bool CheackItemPos (GameVector2 cheackPos)
	{
		return false;
	}

	public GameVector2 GetItemPos ()
	{
		return this.mTargetPos;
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

	public bool ReleaseItem (ItemData item, GameVector2 vector, GameMap targetmap, List<GameVector2> Attpos)
	{
		this.mData = item;
		this.mTargetPos = vector;
		this.AttackMap = targetmap;

		if (Attpos.Count > 0) {
		} else {
			// Without preset positions the release fails, and the submarine is destroyed, when
			// GameVector2.CheackBorder holds for the cell at Y - 1.
			if (GameVector2.CheackBorder (vector + new GameVector2 (0, -1))) {
				GameObject.Destroy (this.gameObject);
				return false;
			}
		}
		return true;
	}

	public void Attack()
	{
		// This must run before firing. If it sinks the submarine, the turn ends with
		// NextStep(false) and no torpedo is launched.
		CheackDamage ();
		if (_Destroy){
			Battle.Instance.NextStep(false);
			return;
		}
		for (int i = 0; i < torpetoCount; i++) {
			// The first torpedo starts at offset (1,-1) and heads along -right; the second starts
			// at (-1,-1) and heads along right.
			GameVector2 targetPos = i == 0? new GameVector2(1,-1):new GameVector2(-1,-1);
			Vector3 pos = AttackMap.Grid2World (this.mTargetPos + targetPos);
			GameObject obj = GameObject.Instantiate (TorpedoObj,pos,Quaternion.identity);
			obj.transform.forward = i == 0 ? this.transform.right * -1: this.transform.right;
			Rigidbody rig = obj.GetComponent<Rigidbody> ();
			rig.velocity = obj.transform.forward * 15;
			torpedo tp = obj.GetComponent<torpedo> ();
			// The callbacks run later from torpedo.FixedUpdate, so the loop fires both torpedoes
			// before torpetoCount drops, and the second report ends the turn.
			tp.Init (AttackMap,(att)=>{
				Attacked |= att;
				torpetoCount --;
				if (torpetoCount <= 0){
					Battle.Instance.NextStep(!Attacked);
					GameObject.Destroy(gameObject);
				}
			});
		}
	}

	void CheackDamage()
	{
		List<IIteamBase> iterm = AttackMap.m_MapItem;
		foreach (var item in iterm) {
			if (item.IsDestroy ()) {
				continue;
			}
			if (!item.PutOnMap ()) {
				continue;
			}
			// Only items whose PutOnMap is true and that sit in the same column within one row
			// count: a target at (4,6) is hit by an item at (4,5) or (4,7), not at (5,6).
			var check0 = item.GetItemPos ().X == mTargetPos.X;
			var check1 = Mathf.Abs (item.GetItemPos ().Y - mTargetPos.Y) <= 1;

			if (check0 && check1)
			{
				item.TackDamage ();
				this.TackDamage ();
				iterm.Remove(item);
				return;
			}
		}
	}

	public void CheckAttackPos (ref List<GameVector2> AttackPos)
	{
	}

	public void TackDamage ()
	{
		this._Destroy = true;
		GameObject ef = (GameObject)GameObject.Instantiate (Resources.Load("Effects/KBaozha"),transform.GetChild (0).position,transform.GetChild(0).rotation,transform.GetChild(0));//制作死亡特效
		GameObject.Destroy (ef, 3.5f);
		GameObject.Destroy (gameObject,4.0f);
	}

	public bool IsDestroy ()
	{
		return _Destroy;
	}
}
