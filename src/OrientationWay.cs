/// <summary>
/// Defines the way to rotate.
/// </summary>
public enum OrientationWay
{
	/// <summary>
	/// Axes from right to left.
	/// </summary>
	Left,

	/// <summary>
	/// Axes from left to right.
	/// </summary>
	Right,
}
