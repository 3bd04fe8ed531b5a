using UnityEngine;
using System;

/// <summary>
/// The box over a salvo's target cell: the first shell that enters it reports the cell once, then
/// the box is removed.
/// </summary>
public class BulletCollider : MonoBehaviour
{
	protected GameVector2 mPos;
	protected Action<GameVector2> mCallback;

	public void Init(GameVector2 pos, Action<GameVector2> callback)
	{
		this.mPos = pos;
		this.mCallback = callback;
	}

	void OnTriggerEnter(Collider other)
	{
		if (mCallback == null) {
			return;
		}
		Action<GameVector2> callback = mCallback;
		mCallback = null;
		callback (mPos);
		Destroy (gameObject);
	}
}
