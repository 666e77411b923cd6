/// <summary>
/// Flight simulator variants: two casual ones (0 and 1) and pro (2).
/// </summary>
public enum FlightSimulatorTypes
{
	casual1 = 0,
	casual2 = 1,
	pro = 2
}
