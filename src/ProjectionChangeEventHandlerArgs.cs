/// <summary>
/// The arguments of a projection change.
/// </summary>
public class ProjectionChangeEventHandlerArgs : System.EventArgs
{
}
