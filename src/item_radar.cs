/*
 * Radar scan. ReleaseItem stores the target, starts the Sweep animation and schedules ChackGround.
 * ChackGround marks each cell in the item's area that CheackPosDamage reports, ends the turn and
 * destroys the radar. DetectMask fades and removes each marker.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class item_radar : MonoBehaviour,IIteamBase
{
	protected GameObject m_Obj;

	protected ItemData mData;

	protected GameVector2 mPos;

	protected GameMap AttackMap;

	bool _Destroy = false;

	public GameObject RaderTarget;
	public Transform RadarSweep;


	public bool ReleaseItem (ItemData item, GameVector2 vector, GameMap targetmap, List<GameVector2> Attpos)
	{
		this.mData = item;
		this.mPos = vector;
		this.AttackMap = targetmap;
		StartCoroutine (Sweep());
		// With preset positions the scan resolves after 1 second and skips the border check.
		// Otherwise a centre that fails GameVector2.CheackBorder destroys the radar and returns false,
		// and any other centre resolves after 2.5 seconds.
		if (Attpos.Count > 0) {
			// Invoke finds the method by its string name, so renaming ChackGround would stop the
			// scan from resolving.
			Invoke ("ChackGround",1.0f);
			return true;
		}
		if (GameVector2.CheackBorder (vector)) {
			GameObject.Destroy (gameObject);
			return false;
		}
		Invoke ("ChackGround", 2.5f);
		return true;
	}

	public bool ItemTrigger ()
	{
		return false;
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
		
	void ChackGround()
	{
		List<GameVector2>	grounds = GameMap.GetItemGrounds (mPos, mData);
		List<GameVector2> foundShips = new List<GameVector2>();
		foreach (GameVector2 item in grounds) {
			if (AttackMap.CheackPosDamage (item)){
				foundShips.Add(item);
				GameObject Mask = (GameObject)GameObject.Instantiate (Resources.Load("map/Mask"), AttackMap.Grid2World(item), Quaternion.identity);
				Mask.AddComponent<DetectMask>();
			}
		}
		if (foundShips.Count >= 2) {
			GameStats.Instance.AchievementUpdate ("ACHIEVEMENT_ID_1", 1);
		}
		// The turn always advances with true, whether or not anything was found.
		Battle.Instance.NextStep (true);
		GameObject.Destroy (this.gameObject);
	}

	IEnumerator Sweep()
	{
		// The loop runs until the object is destroyed, which stops its coroutines. Every 0.12 to
		// 0.6 seconds it spawns a blip parented to the radar, 0.2 to 14 units along RadarSweep.up,
		// which lives 0.8 to 1.5 seconds.
		while (true) {
			yield return new WaitForSeconds (UnityEngine.Random.Range(0.12f, 0.6f));
			Vector3 pos = RadarSweep.position + UnityEngine.Random.Range (0.2f, 14.0f) * RadarSweep.up;
			GameObject obj = GameObject.Instantiate (RaderTarget, pos, Quaternion.identity, transform);
			GameObject.Destroy (obj, UnityEngine.Random.Range (0.8f, 1.5f));
		}
	}

}

public class DetectMask : MonoBehaviour
{
	void Start()
	{
		StartCoroutine (Disappear());
	}

	IEnumerator Disappear()
	{
		yield return new WaitForSeconds (1.0f);
		Renderer[] renders = GetComponentsInChildren<Renderer>();
		if (renders.Length > 0) {
			// Alpha starts from the first renderer's colour, drops by 0.2 per second and is
			// applied to every renderer. From full opacity the fade takes about five seconds.
			var mcolor = renders[0].material.color;
			while(mcolor.a >= 0)
			{
				mcolor.a -= Time.deltaTime * 0.2f;
				foreach (var item in renders) {
					item.material.color = mcolor;
				}
				yield return null;
			}
		}
		yield return null;
		// With no renderers, the marker is removed shortly after the one-second wait.
		GameObject.Destroy (gameObject,0.2f);
	}
}
