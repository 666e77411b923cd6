/// <summary>
/// Analytics dimension with one member, test2, whose only named value is 0.
/// </summary>
public enum GADimensionDef2
{
	test2 = 0
}
