/*
 * Nuclear bomber. ReleaseItem fixes the target cells, and Attack damages all of them at once,
 * shows the blast and camera effect and reports three seconds later. CheackDamage lets an item on
 * the target map shoot the plane down first; TackDamage then ends the turn with false. After that,
 * _Destroy makes Attack and DropBomb return early. nukeBomb moves a dropped bomb model until it
 * reaches y 0.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class nuclearPlane : MonoBehaviour,IIteamBase {
	protected List<GameVector2> targets;
	protected ItemData mData;

	protected GameVector2 mTargetPos;

	protected GameMap AttackMap;

	public GameObject[] BrokenSmoke;
	bool Attacked =false;
	bool _Destroy = false;

	void Start()
	{
		BattleAudioEffects.Instance.PlaneAttactSound ();
	}
	public bool ReleaseItem (ItemData item, GameVector2 vector, GameMap targetmap, List<GameVector2> Attpos)
	{
		this.mData = item;
		this.mTargetPos = vector;
		this.AttackMap = targetmap;

		if (Attpos.Count > 0) {
			this.targets = Attpos;
		} else {
			// As in item_Salvo, GetGrounds builds the area from vector, row and column, and a null
			// result cancels the release.
			this.targets = GameMap.GetGrounds (vector, item.row, item.column);
			if (this.targets == null) {
				GameObject.Destroy (this.gameObject);
				return false;
			}
		}
		if (targetmap == Battle.Instance.e_GameMap) {
			GameStats.Instance.AchievementUpdate ("ACHIEVEMENT_ID_2", 1);
		}
		return true;
	}


	/// <summary>
	/// Invoke calls this by name, so the name must stay. Attacked holds the OR of the kills from
	/// Attack.
	/// </summary>
	void  invokeCall(){
		Debug.Log ("Call nuclear :" + Attacked);
		Battle.Instance.NextStep (!Attacked);
	}
	//死亡控制
	void Attack()
	{
		if (_Destroy)
		{
			return;
		}
		foreach (var item in targets) {
			bool	kill;
			if (AttackMap.DamageBlock (item,out kill,true)){
				Attacked |=kill;
			}
		}
		// The report at three seconds comes before the plane's removal at four, because pending
		// Invoke calls are dropped once the object is destroyed.
		Invoke ("invokeCall", 3.0f);
		GameObject.Destroy (gameObject,4.0f);
		GameObject.Instantiate (Resources.Load("Effects/Nuke"),AttackMap.Grid2World(mTargetPos),Quaternion.identity);
		StartCoroutine (CameraEffect());
		if (AttackMap == Battle.Instance.m_GameMap) {
			GameStats.Instance.AchievementUpdate ("ACHIEVEMENT_ID_3", 1);
		}
	}


	IEnumerator CameraEffect()
	{
		yield return new WaitForSeconds (1.0f);
		Battle.Instance.GameCamera.NuclearBoomb ();
	}


	void CheackDamage()
	{
		List<IIteamBase> iterm = AttackMap.m_MapItem;
		// This uses the same inclusive range check as TorpedoPlane, so range [3,5] hits an item at
		// X 2. Returning after Remove ends the enumeration of the changed list.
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
				this.TackDamage ();
				iterm.Remove(item);
				GameObject airdefence = GameObject.Instantiate (GameData.DataManger.GetItemObj (2008),AttackMap.Grid2World(item.GetItemPos()),Quaternion.identity);
				airdefence.transform.forward = this.transform.forward * -1;
				airdefence.AddComponent<AirdefenceMono>().SetDefence(mTargetPos,AttackMap);
				return;
			}
		}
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
		if (AttackMap == Battle.Instance.m_GameMap) {
			GameStats.Instance.AchievementUpdate ("ACHIEVEMENT_ID_4", 1);
			GameStats.Instance.AchievementUpdate ("ACHIEVEMENT_ID_5", 1);
		}
		this._Destroy = true;
		// The delay keeps the smoking plane visible. When it is finally removed, OnDestroy adds
		// the wreck effect because _Destroy is set.
		GameObject.Destroy (gameObject,4.0f);
		foreach (var i in BrokenSmoke) {
			i.SetActive (true);
		}
		Battle.Instance.NextStep (false);
	}
	void OnDestroy()
	{
		if (_Destroy) {
			GameObject ef = (GameObject)GameObject.Instantiate (Resources.Load ("Effects/FighterDestoried"), transform.GetChild (0).position, transform.GetChild (0).rotation);
			//制作死亡特效
			GameObject.Destroy (ef, 3.5f);
		}
	}

	public bool IsDestroy ()
	{
		return _Destroy;
	}

	public void CheckAttackPos (ref List<GameVector2> AttackPos)
	{
		foreach (var item in targets) {
			if (!AttackPos.Contains (item))
				AttackPos.Add (item);
		}
	}

	void DropBomb(){
		if (IsDestroy ())
			return;
		GameObject go = (GameObject)GameObject.Instantiate (Resources.Load ("Ammo/NucleanBoomb"), transform.GetChild(0).position,transform.rotation);
		go.AddComponent<nukeBomb> ();
	}
}

public class nukeBomb : MonoBehaviour
{
	Rigidbody mrig;
	void Start()
	{
		mrig = GetComponent<Rigidbody> ();
		mrig.velocity = transform.forward * 5 + transform.up * -3f;
	}

	void FixedUpdate(){
		if (mrig == null) {
			return;
		}
		// Facing along the velocity keeps the model aligned with its path.
		transform.forward = mrig.velocity;
		if (transform.position.y <= 0) {
			Destroy (gameObject);
		}
	}
}
