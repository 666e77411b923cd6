/// <summary>
/// Same signed pair as Direction, but a distinct type needing explicit casts between them.
/// </summary>
public enum DirectionPMGUI
{
	Increasing = 1,
	Decreasing = -1
}
