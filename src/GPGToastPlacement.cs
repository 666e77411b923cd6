/// <summary>
/// Toast placements: top is 0 and the default, then bottom and center.
/// </summary>
public enum GPGToastPlacement
{
	Top = 0,
	Bottom = 1,
	Center = 2
}
