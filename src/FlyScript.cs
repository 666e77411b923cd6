/// <summary>
/// The airplane's shared state for its effects (FlightManager writes it each frame) and the brake
/// the brake button pulls.
/// </summary>
public static class FlyScript
{
	/// <summary>
	/// Airplane speed in units per second; the propellers and the engine smog follow it.
	/// </summary>
	public static float speedAirPlane;

	/// <summary>
	/// True while the airplane flies; the wing trails show then.
	/// </summary>
	public static bool wingTrails;

	public static void BreakAirplane()
	{
		if (FlightManager.Instance != null)
		{
			FlightManager.Instance.PressBreakButton(true);
		}
	}
}
