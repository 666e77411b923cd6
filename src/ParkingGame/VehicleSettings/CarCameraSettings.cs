/*
 * Holds per-vehicle camera defaults: cab sensor and mirror placements, mirror switches, the
 * outside distance range, and one orbit setting for each RelativeCameraPosition value.
 * OutsideCameraSetting turns a position into a yaw and pitch, and CabCameraPlacement stores fixed
 * transforms relative to the vehicle.
 */
using UnityEngine;
using ParkingGame.Cameras;

namespace ParkingGame.VehicleSettings
{
    [System.Serializable]
    public class CarCameraSettings
    {
        public CarCameraSettings()
        {
            CabCameraPlacement = new CabCameraPlacement();

            // Enum.GetValues returns the values sorted by their underlying value. Entry i of
            // OutsideCameraPositions therefore matches positions[i], giving one setting per
            // declared position.
            RelativeCameraPosition[] positions = (RelativeCameraPosition[])System.Enum.GetValues(typeof(RelativeCameraPosition));
            OutsideCameraPositions = new OutsideCameraSetting[positions.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                OutsideCameraPositions[i] = new OutsideCameraSetting(positions[i]);
            }
            // These are the bounds for the outside camera distance, while each
            // OutsideCameraSetting starts at a Distance of 20.
            OutsideMinDistance = 10f;
            OutsideMaxDistance = 100f;
            UseMirrors = true;
            UseMiddleMirror = false;
        }

        public bool UseMirrors { get; set; }

        public bool UseMiddleMirror { get; set; }

        public CabCameraPlacement CabCameraPlacement { get; set; }

        public OutsideCameraSetting[] OutsideCameraPositions { get; set; }

        public float OutsideMinDistance { get; set; }

        public float OutsideMaxDistance { get; set; }
    }

    [System.Serializable]
    public class OutsideCameraSetting
    {
        /// <summary>
        /// With no argument, the setting falls back to Back, which yields yaw 0 and pitch 30.
        /// </summary>
        public OutsideCameraSetting()
            : this(RelativeCameraPosition.Back)
        {
        }

        public OutsideCameraSetting(RelativeCameraPosition position)
        {
            YawAngle = 0f;
            Distance = 20f;
            PitchAngle = 90f;
            // Center keeps yaw 0 and pitch 90. Every other position gets a computed yaw and a
            // pitch of 30.
            if (position != RelativeCameraPosition.Center)
            {
                YawAngle = GenerateYawAngle(position);
                PitchAngle = 30f;
            }
            Target = CameraTarget.SensorCenter;
            RelativePosition = position;
        }

        /// <summary>
        /// Only the angles, distance and target are copied here; RelativePosition keeps its
        /// default.
        /// </summary>
        public OutsideCameraSetting(OutsideCameraSetting settings)
        {
            YawAngle = settings.YawAngle;
            Distance = settings.Distance;
            PitchAngle = settings.PitchAngle;
            Target = settings.Target;
        }

        /// <summary>
        /// Pitch keeps its default of zero here, and RelativePosition likewise.
        /// </summary>
        public OutsideCameraSetting(float yawAngle, float distance, float height, float defaultPitch, CameraTarget target)
        {
            YawAngle = yawAngle;
            Distance = distance;
            Target = target;
        }

        public RelativeCameraPosition RelativePosition { get; set; }

        public float YawAngle { get; set; }

        public float Distance { get; set; }

        public float PitchAngle { get; set; }

        public CameraTarget Target { get; set; }

        /// <summary>
        /// Back anchors the yaw at 0 and Front at 180, with Front flipping the sign. Either of them
        /// halves the side offset from 90 to 45, and then Left adds the offset while Right
        /// subtracts it. For example, Back with Left gives 45 and Front with Right gives 180 -
        /// (-45) = 225. Left alone gives 90, and Right alone gives -90.
        /// </summary>
        private float GenerateYawAngle(RelativeCameraPosition position)
        {
            float yaw = 0f;
            int sign = 1;
            float deltaYaw = 90f;

            if (position.IsSet(RelativeCameraPosition.Back))
            {
                yaw = 0f;
                sign = 1;
                deltaYaw /= 2f;
            }
            if (position.IsSet(RelativeCameraPosition.Front))
            {
                yaw = 180f;
                sign = -1;
                deltaYaw /= 2f;
            }
            if (position.IsSet(RelativeCameraPosition.Left))
            {
                yaw += sign * deltaYaw;
            }
            if (position.IsSet(RelativeCameraPosition.Right))
            {
                yaw -= sign * deltaYaw;
            }
            return yaw;
        }
    }

    [System.Serializable]
    public class CabCameraPlacement
    {
        public CabCameraPlacement()
        {
            // The cab sensor sits 0.8 up and 3 forward with no rotation.
            CabSensorOffset = new TransformValue(new Vector3(0, .8f, 3), Quaternion.identity, Vector3.one);
            // The mirror view is turned 180 degrees to face backward and tilted 15 degrees.
            MirrorPlacement = new TransformValue(new Vector3(1.5f, 0.5f, 2), Quaternion.Euler(new Vector3(15, 180, 0)), Vector3.one);
            MirrorPlacementMiddle = new TransformValue(new Vector3(1.5f, 0.5f, 2), Quaternion.Euler(new Vector3(15, 180, 0)), Vector3.one);
        }

        public TransformValue CabSensorOffset { get; set; }

        public TransformValue MirrorPlacement { get; set; }

        public TransformValue MirrorPlacementMiddle { get; set; }

        public TransformValue MirrorPlacementLeft { get; set; }
    }
}
