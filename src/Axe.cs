/// <summary>
/// The three axes of the Orthrographic third dimension.
/// </summary>
public enum Axe
{
	// For Column
	X,

	// For lines
	Y,

	// For depths
	Z,
}
