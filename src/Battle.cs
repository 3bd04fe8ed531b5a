using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The battle scene: the player's board (m_GameMap) and the enemy's (e_GameMap), whose turn it is,
/// and the shots and items of both sides. The player moves first; the AI plays the enemy.
/// </summary>
public class Battle : MonoBehaviour
{
	public static Battle Instance;

	protected static readonly int[] Fleet = { 5, 4, 3, 3, 2 };

	protected const float ShellSpeed = 100f;

	public GameMap m_GameMap;
	public GameMap e_GameMap;

	public GameStatis GameStatis = new GameStatis ();

	public GameCamera GameCamera;

	public bool PlayerTurn;

	/// <summary>
	/// The player's turn, and nothing of the last move is still under way.
	/// </summary>
	public bool WaitingForPlayer;

	public bool IsOver;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// The boards stand side by side, so a salvo's shells for one never cross the other.
		m_GameMap = new GameMap ("PlayerMap", new Vector3 (0, 0, 0));
		e_GameMap = new GameMap ("EnemyMap", new Vector3 (300, 0, 0));
		foreach (int length in Fleet) {
			m_GameMap.PlaceShip (length);
			e_GameMap.PlaceShip (length);
		}
		GameCamera = new GameObject ("GameCamera").AddComponent<GameCamera> ();
		PlayerTurn = true;
		WaitingForPlayer = true;
	}

	/// <summary>
	/// One shot at a cell of the map: a hit keeps the turn, a miss passes it. A refused shot (off
	/// the board, fired at before) changes nothing.
	/// </summary>
	public void DamageBlock(GameMap map, GameVector2 pos)
	{
		bool kill;
		if (!map.DamageBlock (pos, out kill, true)) {
			Debug.Log ("DamageBlock refused" + pos);
			return;
		}
		Debug.Log ("DamageBlock" + pos + (kill ? " hit" : " miss"));
		WaitingForPlayer = false;
		NextStep (!kill);
	}

	/// <summary>
	/// Puts an item into play against targetmap, the board under attack; the user's own board is
	/// the other one. Returns the item's answer, and the user pays its expend when it is released.
	/// </summary>
	public bool SkillRelease(GameMap targetmap, ItemData item, GameVector2 pos, List<GameVector2> Attpos)
	{
		int side = targetmap == e_GameMap ? 0 : 1;
		GameMap ownMap = side == 0 ? m_GameMap : e_GameMap;
		bool placed = item.id == 2004 || item.id == 2008;
		IIteamBase skill;
		if (placed) {
			skill = item.id == 2004 ? (IIteamBase)new Item_Mine () : new Item_AirDefence ();
		} else {
			GameObject obj = GameObject.Instantiate (GameData.DataManger.GetItemObj (item.id), targetmap.Grid2World (pos), targetmap.m_Desc.m_Origin.rotation);
			skill = obj.GetComponent<IIteamBase> ();
		}
		if (!skill.ReleaseItem (item, pos, targetmap, Attpos)) {
			Debug.Log ("SkillRelease refused: " + item.id + pos);
			return false;
		}
		GameStatis.BattleStatis [side].EnergyCost += item.expend;
		WaitingForPlayer = false;
		if (placed) {
			ownMap.m_MapItem.Add (skill);
			if (skill is Item_Mine) {
				((Item_Mine)skill).CreatObj (ownMap.Grid2World (pos), ownMap.m_Desc.m_Origin.rotation);
			}
			NextStep (true);
		} else if (skill is item_Submarine) {
			// The dive animation's event.
			((MonoBehaviour)skill).Invoke ("Attack", 1f);
		} else if (skill is TorpedoPlane || skill is nuclearPlane) {
			// The flight animation's events.
			MonoBehaviour plane = (MonoBehaviour)skill;
			plane.Invoke ("CheackDamage", 1f);
			if (skill is nuclearPlane) {
				plane.Invoke ("DropBomb", 1.5f);
			}
			plane.Invoke ("Attack", 2f);
		}
		return true;
	}

	/// <summary>
	/// Ends a move: passes the turn or keeps it, then hands it to the AI or waits for the player.
	/// Once every ship of one board is sunk, says who won and no turn follows.
	/// </summary>
	public void NextStep(bool passTurn)
	{
		if (IsOver) {
			return;
		}
		if (m_GameMap.IsAllSunk () || e_GameMap.IsAllSunk ()) {
			IsOver = true;
			Debug.Log (e_GameMap.IsAllSunk () ? "Battle over: the player wins" : "Battle over: the enemy wins");
			return;
		}
		if (passTurn) {
			PlayerTurn = !PlayerTurn;
		}
		if (PlayerTurn) {
			WaitingForPlayer = true;
		} else {
			AI.Instence.DoNextStep ();
		}
	}

	/// <summary>
	/// A shell flies from start to target and is removed there.
	/// </summary>
	public void OpenFire(Vector3 target, Vector3 start)
	{
		GameObject shell = GameObject.CreatePrimitive (PrimitiveType.Cube);
		shell.name = "Shell";
		shell.transform.position = start;
		Vector3 path = target - start;
		shell.AddComponent<Rigidbody> ().velocity = path.normalized * ShellSpeed;
		GameObject.Destroy (shell, path.magnitude / ShellSpeed);
	}
}

public class BattleStatis
{
	public int EnergyCost;
}

/// <summary>
/// BattleStatis[0] is the player's side, [1] the enemy's.
/// </summary>
public class GameStatis
{
	public BattleStatis[] BattleStatis = { new BattleStatis (), new BattleStatis () };
}

public class GameCamera : MonoBehaviour
{
	public void NuclearBoomb()
	{
		StartCoroutine (Shake ());
	}

	IEnumerator Shake()
	{
		Vector3 rest = transform.position;
		for (float time = 0; time < 0.5f; time += Time.deltaTime) {
			transform.position = rest + Random.insideUnitSphere * 2;
			yield return null;
		}
		transform.position = rest;
	}
}
