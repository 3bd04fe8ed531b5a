/*
 * Builds, on the first read of Instance, one object carrying two audio sources, and plays one or
 * the other on request; a destroyed instance compares equal to null, so the next read builds a new
 * one.
 */
using UnityEngine;

public class BattleAudioEffects : MonoBehaviour
{
	protected static BattleAudioEffects m_Instance;

	public AudioSource PlaneAttact;
	public AudioSource TorpedoFighterAttact;

	public static BattleAudioEffects Instance
	{
		get
		{
			if (m_Instance == null)
			{
				GameObject obj = new GameObject ("BattleAudioEffects");
				m_Instance = obj.AddComponent<BattleAudioEffects> ();
				m_Instance.PlaneAttact = obj.AddComponent<AudioSource> ();
				m_Instance.TorpedoFighterAttact = obj.AddComponent<AudioSource> ();
			}
			return m_Instance;
		}
	}

	public void PlaneAttactSound()
	{
		PlaneAttact.Play ();
	}

	public void TorpedoFighterAttactSound()
	{
		TorpedoFighterAttact.Play ();
	}
}
