/// <summary>
/// Parameterless callback signature for a break button, returning nothing.
/// </summary>
public delegate void BreakButtonHandler();
