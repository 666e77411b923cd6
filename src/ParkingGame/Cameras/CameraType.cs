/*
 * Declares two camera kinds, Outside (value 0) and Cabin (value 1).
 */
namespace ParkingGame.Cameras
{
	public enum CameraType
	{
		Outside,
		Cabin
	}
}
