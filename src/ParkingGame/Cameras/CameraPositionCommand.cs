/*
 * A switch button command that also carries a camera type and a relative camera position.
 */
namespace ParkingGame.Cameras
{
    public class CameraPositionCommand : SwitchButtonCommand
    {
        public CameraType cameraType;
        public RelativeCameraPosition cameraPosition;
    }
}
