/*
 * Torpedo aircraft: ReleaseItem stores the item data, target cell and map and validates the cell,
 * and Attack launches one torpedo whose callback reports to Battle.NextStep. CheackDamage lets an
 * item on the target map shoot the plane down through TackDamage, which also advances the battle
 * with false. Once _Destroy is set, Attack does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TorpedoPlane : MonoBehaviour, IIteamBase
{
	public GameObject TorpedoObj;
	protected ItemData mData;

	protected GameVector2 mTargetPos;

	protected GameMap AttackMap;


	bool Attacked =false;
	bool _Destroy = false;

	public GameObject[] CrushObj;

	private int torpetoCount = 1;
	void Start()
	{
		BattleAudioEffects.Instance.PlaneAttactSound ();
	}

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

		// Preset attack positions skip both the border check and the achievement update.
		if (Attpos.Count > 0) {
			return true;
		} else {
			if (GameVector2.CheackBorder (vector)) {
				GameObject.Destroy (this.gameObject);
				return false;
			}
		}
		if (targetmap == Battle.Instance.e_GameMap) {
			GameStats.Instance.AchievementUpdate ("ACHIEVEMENT_ID_6", 1);
		}
		return true;
	}

	//死亡控制
	void Attack()
	{
		if (_Destroy)
		{
			return;
		}
		Vector3 pos = AttackMap.Grid2World (this.mTargetPos);


		// The torpedo starts at the target cell's world position and moves along the plane's
		// heading at speed 10.
		GameObject obj = GameObject.Instantiate (TorpedoObj, pos ,Quaternion.identity);
		obj.transform.forward = this.transform.forward;
		Rigidbody rig = obj.GetComponent<Rigidbody> ();
		rig.velocity = obj.transform.forward * 10;
		torpedo tp = obj.GetComponent<torpedo> ();
		tp.Init (AttackMap,(att)=>{
			Attacked |= att;
			torpetoCount --;
			// Because torpetoCount starts at 1, the first report ends the turn.
			if (torpetoCount <= 0){
				Battle.Instance.NextStep(!Attacked);
				GameObject.Destroy(gameObject,3f);
			}
		});
		BattleAudioEffects.Instance.TorpedoFighterAttactSound ();
	}

	void CheackDamage()
	{
		List<IIteamBase> iterm = AttackMap.m_MapItem;
		// GetRange's two entries serve as inclusive X bounds, and an item covers its own X and
		// X+1. With range [3,5], an item at X 2 is hit through its X+1 cell.
		int[] range = GameMap.GetRange (mTargetPos.X, mData.row);
		foreach (var item in iterm) {
			if (item.IsDestroy ()) {
				continue;
			}
			if (item.PutOnMap ()) {
				continue;
			}
			var check0 = item.GetItemPos().X >= range [0] && item.GetItemPos().X <= range [1];
			var check1 = (item.GetItemPos().X + 1) >= range [0] && (item.GetItemPos().X + 1) <= range [1];
			if (check0 || check1)
			{
				item.TackDamage ();
				TackDamage ();
				// Returning right after Remove stops the foreach from advancing over the changed
				// list, so at most one item fires.
				iterm.Remove(item);
				GameObject airdefence = GameObject.Instantiate (GameData.DataManger.GetItemObj (2008),AttackMap.Grid2World(item.GetItemPos()),Quaternion.identity);
				airdefence.transform.forward = this.transform.forward * -1;
				airdefence.AddComponent<AirdefenceMono>().SetDefence(mTargetPos,AttackMap);
				return;
			}
		}
	}

	public void TackDamage ()
	{
		if (AttackMap == Battle.Instance.m_GameMap) {
			GameStats.Instance.AchievementUpdate ("ACHIEVEMENT_ID_4", 1);
			GameStats.Instance.AchievementUpdate ("ACHIEVEMENT_ID_5", 1);
		}
		// Unity defers Destroy to the end of the frame, so the code below can still read the
		// transform and child objects.
		GameObject ef = (GameObject)GameObject.Instantiate (Resources.Load("Effects/FighterDestoried"),transform.GetChild(0).position,transform.GetChild(0).rotation);//制作死亡特效
		GameObject.Destroy (ef, 3.5f);
		_Destroy = true;
		gameObject.GetComponentInChildren<Animator>().enabled = false;
		GameObject.Destroy (gameObject);
		foreach (var item in CrushObj) {
			// Unparenting keeps each fragment alive after the plane goes. Each fragment gets
			// physics and a random launch, and is removed after five seconds.
			item.transform.parent = null;
			item.AddComponent<BoxCollider>();
			Rigidbody rbg = item.AddComponent<Rigidbody>();
			rbg.velocity = this.transform.forward *  UnityEngine.Random.Range(15f, 28f)
				+ this.transform.up * UnityEngine.Random.Range(5f, 10f) + this.transform.up * UnityEngine.Random.Range(-10f, 10f);
			rbg.AddTorque(UnityEngine.Random.insideUnitSphere * 10,ForceMode.VelocityChange);
			GameObject.Destroy (item, 5.0f);
		}
		gameObject.GetComponent<AudioSource> ().Play ();

		Battle.Instance.NextStep (false);
	}



	public bool IsDestroy ()
	{
		return _Destroy;
	}

	public void CheckAttackPos (ref List<GameVector2> AttackPos)
	{
	}


}
