namespace ParkingGame.Traffic
{
	public enum InitialSpawnMode
	{
		PrioritizedEvenSpread, // Prioritized in a sense that certain points will be prioritized to spawn even if containing a line of cars
		CompleteRandom, // Spawn points are chosen completely randomly without any order or priority
		PrioritizedRandom // Spawn points are chosen randomly but prioritized again so that they are evenly interlaced. No line priority other than linking.
	}
}
