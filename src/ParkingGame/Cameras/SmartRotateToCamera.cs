/*
 * Makes this object trail the active camera's orientation. Each frame it measures the angle
 * between its forward vector and the camera's. Once that angle passes startRotationAngle, it eases
 * toward the camera rotation until nearly aligned. The active camera is the cabin camera in Cabin
 * mode and the car camera otherwise. Camera position changes and level loads snap it straight to
 * the camera rotation, and the level handler is attached only after GameManager raises
 * InstanceInit.
 */
using UnityEngine;
using ParkingGame.Gameplay;

namespace ParkingGame.Cameras
{
    public class SmartRotateToCamera : MonoBehaviour
    {
        /// <summary>
        /// Re-reads CurrentCamType on every access, so switching camera type retargets the rotation
        /// at once.
        /// </summary>
        private Vector3 CameraForward
        {
            get
            {
                if (CameraSettingsManager.Instance.CurrentCamType == CameraType.Cabin)
                    return CameraSettingsManager.Instance.CabCamera.transform.forward;

                return CameraSettingsManager.Instance.CarCamera.transform.forward;
            }
        }
        private Vector3 CameraEulerAngle
        {
            get
            {
                if (CameraSettingsManager.Instance.CurrentCamType == CameraType.Cabin)
                    return CameraSettingsManager.Instance.CabCamera.transform.rotation.eulerAngles;

                return CameraSettingsManager.Instance.CarCamera.transform.rotation.eulerAngles;
            }
        }

        public float startRotationAngle = 20.0f;
        public float rotationDampening = 5.0f;
        /// <summary>
        /// lastAngle and lastTime hold the previous frame's angle and real time, which RotateCamera
        /// uses for its settle test and step size.
        /// </summary>
        private float lastAngle;
        private float currentAngle;
        private float lastTime;
        private bool isRotating;
        private Vector3 forwardCam;
        private Vector3 targetRotation;

        /// <summary>
        /// Needs CameraSettingsManager.Instance to exist at Awake. Seeding lastTime keeps the first
        /// Lerp step small.
        /// </summary>
        void Awake()
        {
            CameraSettingsManager.Instance.CameraPositionChanged += HandleCameraPositionChanged;
            GameManager.InstanceInit += HandleInstanceInit;
            lastTime = Time.realtimeSinceStartup;
        }

        void OnDestroy()
        {
            if(CameraSettingsManager.Instance != null)
            {
                CameraSettingsManager.Instance.CameraPositionChanged -= HandleCameraPositionChanged;
            }
            // InstanceInit is static, so it is detached without a null check.
            GameManager.InstanceInit -= HandleInstanceInit;

            if(GameManager.Instance != null)
            {
                GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
            }
        }

        void Update()
        {
            forwardCam = CameraForward;
            currentAngle = Vector3.Angle(transform.forward, forwardCam);

            // Hysteresis: turning starts only past startRotationAngle (20° by default) but stops
            // near 3°, so small wobbles don't trigger it.
            if(!isRotating)
            {
                if(currentAngle > startRotationAngle)
                {
                    isRotating = true;
                }
            }
            else
            {
                RotateCamera();
            }

            // These are stored after RotateCamera, so it compares against the previous frame's
            // values.
            lastAngle = currentAngle;
            lastTime = Time.realtimeSinceStartup;
        }

        private void HandleInstanceInit()
        {
            GameManager.Instance.LevelLoaded += HandleLevelLoaded;
        }

        private void HandleLevelLoaded()
        {
            transform.rotation = Quaternion.Euler(CameraEulerAngle);
        }

        void RotateCamera()
        {
            targetRotation = CameraEulerAngle;
            // The step is real elapsed seconds times rotationDampening, so 0.016 s × 5 covers 0.08
            // of the remaining turn. Real time ignores Time.timeScale, and Lerp clamps the step to
            // at most 1.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(targetRotation), (Time.realtimeSinceStartup - lastTime) * rotationDampening);

            // Stops once the angle is under 3° and it shrank by less than 3° since the last frame.
            if (currentAngle < 3.0f && lastAngle - currentAngle < 3.0f)
            {
                isRotating = false;
            }
        }

        /// <summary>
        /// Both arguments are ignored, and the object snaps to the camera rotation without easing.
        /// </summary>
        private void HandleCameraPositionChanged (RelativeCameraPosition arg1, CameraType arg2)
        {
            transform.rotation = Quaternion.Euler(CameraEulerAngle);
        }
    }
}
