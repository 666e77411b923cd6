/*
 * Declares read-only parking precision values and a finish-zone flag.
 */
namespace ParkingGame.Levels
{
	public interface IParkingPoint
	{
		float RequiredPrecision {get;}
		float ParkingPrecision {get;}
		bool IsInFinishZone {get;}
	}
}
