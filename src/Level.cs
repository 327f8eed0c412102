using System.Collections.Generic;

/// <summary>
/// The level: the depth at which the game is played, and the grid of its trigger boxes.
/// </summary>
public static class Level
{
	/// <summary>
	/// The depth at which the game is played.
	/// </summary>
	public const int GameDepth = 0;

	/// <summary>
	/// The trigger box at each position of the grid.
	/// </summary>
	private static readonly Dictionary<Position3D, TriggerBox> grid = new Dictionary<Position3D, TriggerBox>();

	/// <summary>
	/// The trigger box at a position, or null where there is none.
	/// </summary>
	public static TriggerBox GetCube(Position3D position)
	{
		TriggerBox cube;
		// An absent position leaves cube at its default, null.
		grid.TryGetValue(position, out cube);
		return cube;
	}

	/// <summary>
	/// Puts a trigger box at a position, or clears the position when the box is null.
	/// </summary>
	public static void SetTriggerBoxPosition(Position3D position, TriggerBox triggerBox)
	{
		if (triggerBox == null)
		{
			// Removing a position that holds no box does nothing.
			grid.Remove(position);
		}
		else
		{
			// The grid holds one box per position, so a later box replaces the one already there.
			grid[position] = triggerBox;
		}
	}
}
