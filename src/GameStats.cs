using System.Collections.Generic;

/// <summary>
/// The player's lasting stats and achievements' progress.
/// </summary>
public class GameStats
{
	public enum E_Stats
	{
		IN_Money
	}

	public static readonly GameStats Instance = new GameStats ();

	/// <summary>
	/// Set by the purchase that removes the ads, which is not part of this code.
	/// </summary>
	public bool RemoveADS;

	public Dictionary<E_Stats, int> StateValues = new Dictionary<E_Stats, int> ();

	public Dictionary<string, int> Achievements = new Dictionary<string, int> ();

	/// <summary>
	/// Adds value to the stat.
	/// </summary>
	public void SetStateValue(E_Stats stat, int value)
	{
		int old;
		StateValues.TryGetValue (stat, out old);
		StateValues [stat] = old + value;
	}

	public void AchievementUpdate(string id, int step)
	{
		int old;
		Achievements.TryGetValue (id, out old);
		Achievements [id] = old + step;
	}
}
