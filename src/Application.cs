/// <summary>
/// The game's own state, shared by its scripts: the two players.
/// </summary>
public static class Application
{
	/// <summary>
	/// The player who rotates the level.
	/// </summary>
	public static Player RotatingPlayer;

	/// <summary>
	/// The player who moves in the level.
	/// </summary>
	public static Player MovingPlayer;
}
