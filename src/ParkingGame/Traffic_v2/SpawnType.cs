namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// Certain points always spawn; Optional ones may be skipped.
	/// </summary>
	public enum SpawnType
	{
		Certain,
		Optional
	}
}
