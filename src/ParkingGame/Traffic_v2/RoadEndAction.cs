namespace ParkingGame.Traffic_v2
{
	public enum RoadEndAction
	{
		Despawn, // The car will be removed from game
		Stay, // The car will stay on place forever
		Loop // The car will be transported to equivalent point on oposite end of this road
	}
}
