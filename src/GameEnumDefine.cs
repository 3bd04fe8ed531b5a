public class GameEnumDefine
{
	/// <summary>
	/// The state of a board cell: None until it is fired at, then Miss or Hit (a ship part).
	/// </summary>
	public enum E_MapGridType
	{
		None,
		Miss,
		Hit
	}
}

public enum Direction
{
	Left,
	Right,
	Up,
	Down
}
