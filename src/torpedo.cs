/*
 * Moving torpedo that checks the target map cell by cell. It reports once through the Init
 * callback: false on leaving the board, true on a damaging kill.
 */
using UnityEngine;
using System;
public class torpedo : MonoBehaviour
{

	protected GameMap m_TargetMap;
	GameVector2 lastDamagePos;
	Action<bool> Callback;
	public void Init(GameMap mTargetMap, Action<bool> AttackCallback)
	{
		m_TargetMap = mTargetMap;
		// (-1,-1) is off the board, so it never equals a real cell and the first cell reached is
		// always processed.
		lastDamagePos = new GameVector2(-1,-1);
		Callback = AttackCallback;
	}
	void FixedUpdate()
	{
		if (m_TargetMap == null) {
			return;
		}
		GameVector2 tpPos = m_TargetMap.World2Grid (transform.position);
		if (lastDamagePos == tpPos) {
			return;
		}
		lastDamagePos = tpPos;
		Debug.Log ("tpPos : " + tpPos);
		if (GameVector2.CheackBorder(tpPos))
		{
			Callback.Invoke (false);
			Destroy(gameObject);
			return;
		}
		bool kill;
		if (m_TargetMap.DamageBlock (tpPos,out kill, true)&&kill){
			Callback.Invoke (true);
			Destroy (gameObject);
		}
	}
}
