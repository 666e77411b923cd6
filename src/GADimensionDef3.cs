/// <summary>
/// Analytics dimension with one member, test3, whose only named value is 0.
/// </summary>
public enum GADimensionDef3
{
	test3 = 0
}
