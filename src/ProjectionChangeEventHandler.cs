/// <summary>
/// Signature for handlers that receive a sender and ProjectionChangeEventHandlerArgs.
/// </summary>
public delegate void ProjectionChangeEventHandler(object sender, ProjectionChangeEventHandlerArgs args);
