using System.Collections.Generic;

/// <summary>
/// An item (weapon or defence) that Battle.SkillRelease puts into play against a board.
/// </summary>
public interface IIteamBase
{
	bool ReleaseItem (ItemData item, GameVector2 vector, GameMap targetmap, List<GameVector2> Attpos);

	/// <summary>
	/// Called by GameMap.DamageBlock when a shot lands where CheackItemPos holds.
	/// </summary>
	bool ItemTrigger ();

	/// <summary>
	/// True for items that lie on a cell of the board (mines), false for those that cover columns
	/// (air defence) or fly (planes).
	/// </summary>
	bool PutOnMap ();

	bool CheackItemPos (GameVector2 cheackPos);

	GameVector2 GetItemPos ();

	void TackDamage ();

	bool IsDestroy ();

	void CheckAttackPos (ref List<GameVector2> AttackPos);
}
