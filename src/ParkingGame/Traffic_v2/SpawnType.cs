namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// Certain points always spawn; Optional ones may be skipped; Begin points spawn when the level
	/// begins.
	/// </summary>
	public enum SpawnType
	{
		Certain,
		Optional,
		Begin
	}
}
