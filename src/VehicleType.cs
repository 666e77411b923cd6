/// <summary>
/// Kinds of vehicle a level can be played with; Car is 0 and therefore the default, Unknown means not set; Truck is the garage's second vehicle;
/// Airplane, Boat and Spaceship are played in place of the car.
/// </summary>
public enum VehicleType
{
	Car = 0,
	Unknown = 1,
	Truck = 2,
	Airplane = 3,
	Boat = 4,
	Spaceship = 5
}
