/*
 * Rotates either the outside camera's parent or the display platform's parent by a few degrees
 * every frame, and zooms the outside camera to suit the selected vehicle. Awake picks the target
 * transform and the axis, and stores an angle strategy in a delegate. The touch handlers then swap
 * that delegate between drag-following and idle easing, and LateUpdate invokes it once per frame
 * with the last stored touch. Both strategies share platformRotationAngle, so a new drag starts
 * from the current spin speed instead of from zero. Zoom runs from Start for the current vehicle
 * and again on every GarageVehicleChanged event that Awake subscribes to.
 */
using UnityEngine;

namespace Garage
{
    /// <summary>
    /// This script should be attached to the game object which you would like to rotate.
    /// The computed angle can be limited by range/min-max law.
    /// Documentation: http://docs.unity3d.com/Documentation/ScriptReference/Component.GetComponent.html
    /// Documentation: http://docs.unity3d.com/Documentation/ScriptReference/Transform.Rotate.html.
    /// </summary>
    public class GarageRotation : TouchSurface      // @UPDATE@ Base Script Changed.
    {
        /// <summary>
        /// Chooses which parent transform Awake binds as the rotation target; None leaves no target
        /// and installs NOP so nothing rotates.
        /// </summary>
        public enum RotableObjects
        {
            None = 0,
            OutsideCamera,
            Platform
        }

        public RotableObjects       rotableObject;
        public Transform            outsideCameraParent;
        public Transform            platformParent;

        private Transform           trans;                      // @UPDATE@ unity automatically uses transform!
        private Vector3             axis;                       // rotation direction
        private float               platformRotationAngle;      // @"dragRotationAngle"@ [old]
        /// <summary>
        /// Upper clamp, in degrees per frame, for the drag-driven angle.
        /// </summary>
        private float               maxAngle = 10;              // slider.maxRotSpeed [old]
        /// <summary>
        /// Idle spin in degrees per frame, and also the lower clamp in CalculateAngle.
        /// </summary>
        private float               defaultAngle = 0.15f;

        private ObserverTouch       touch;                      // @UPDATE@ Added for the base.

        /// <summary>
        /// -1 means no previous position, so the first drag frame computes no delta.
        /// </summary>
        private float               lastTouchPos = -1.0f;       // @UPDATE@ Added for the new rotation calculation method.
                                                                // [reseted every time].

        private System.Action<ObserverTouch>    AngleCalculationMethod;         // @UPDATE@ Added for the different rotable and touch state.
                                                                                // [reseted every time].
        // @UPDATE@ Added old inspector props dependencies!
        public bool                 switchRotationDirection;    // @"dragRotationUseRightLeftTurn"@ [old] > switched.

        // [To express, allow and manage the old camera zoom functionality!]
        public bool                 zoomCamera                  = true;
        public Camera               outsideCamera;                  // As transform[Camera] [old].
        public Transform            platformObject;                 // As transform[StayFlat] [old].

        protected override void Awake()
        {
            base.Awake();

            platformRotationAngle = defaultAngle;               // @UPDATE@ Start with some default angle defined.

            // Up versus down only flips the sign of every Rotate call, so the same angle spins the
            // object the other way.
            if (switchRotationDirection == true)
            {
                axis = Vector3.up;
            }
            else
            {
                axis = Vector3.down;
            }

            // Old game isn't lock (one roation press == car level changed) [as [old] had]!

            switch (rotableObject)
            {
                case RotableObjects.None:
                    platformRotationAngle   = 0.0f;
                    trans                   = null;
                    AngleCalculationMethod  = NOP;
                    break;

                case RotableObjects.OutsideCamera:
                case RotableObjects.Platform:
                    // For None, trans stays null, which is why None always pairs with NOP: the
                    // other strategies call trans.Rotate.
                    trans                   = (rotableObject == RotableObjects.OutsideCamera) ? (outsideCameraParent) : (platformParent);
                    AngleCalculationMethod  = NoTouchAngleCalculation;
                    break;
            }

            if (zoomCamera == true)
            {
                // Subscribing here, before Start, means a vehicle change raised during scene setup
                // already reaches ZoomCamera.
                GarageManager.Instance.GarageVehicleChanged += ZoomCamera;  
            }
        }

        protected override void Start()
        {
            base.Start();

            if (zoomCamera == true)
            {
                Debug.Log(GarageVehiclesList.Instance.CurrentGarageVehicle.name);
                // This fits the camera to the vehicle that is already selected when the scene
                // opens, before any change event arrives.
                ZoomCamera(GarageVehiclesList.Instance.CurrentGarageVehicle);
            }   
        }

        private void LateUpdate()
        {
            // Runs after all Update calls each frame. touch is null while idle, which is fine
            // because NoTouchAngleCalculation and NOP ignore it.
            AngleCalculationMethod.Invoke(touch);
        }

        private void OnDestroy()
        {
            // Skips unsubscribing when no GarageManager instance remains, such as during scene
            // teardown.
            if (GarageManager.Instance != null)             // As it turns out, this might cause errors!
            {
                GarageManager.Instance.GarageVehicleChanged -= ZoomCamera;
            }
        }

#region Math Functionality

        private float CalculateAngle(float delta)           // @UPDATE@ Core functionality is the same as [old]!
        {
            // Converts pixels to tenths of the screen width and multiplies by maxAngle. Example
            // with a width of 1000: a delta of 50 gives 0.5 × 10 = 5 degrees; a delta of 300 gives
            // 30, clamped to 10; a delta of 0 is raised to 0.15.
            float   eRToAngle       = Mathf.Abs(delta) / (Screen.width / 10.0f);
            float   maxRotSpeedNew  = eRToAngle * maxAngle;

            maxRotSpeedNew          = Mathf.Clamp(maxRotSpeedNew, defaultAngle, maxAngle);

            return maxRotSpeedNew;
        }

        private void NoTouchAngleCalculation(ObserverTouch touch)       // @UPDATE@ Revised and expanded!
        {
            // Clearing the previous position here keeps the next drag from measuring a delta
            // against where the last drag ended.
            lastTouchPos = -1.0f;   // Reset.

            // Eases 4% of the gap per frame toward the idle speed. From 10 degrees: 10 + (0.15 −
            // 10) × 0.04 ≈ 9.61. The pace depends on frame rate.
            platformRotationAngle = Mathf.Lerp(platformRotationAngle, defaultAngle, 0.04f);     

            trans.Rotate(axis, platformRotationAngle);
        }

        private void TouchAngleCalculation(ObserverTouch touch)         // @UPDATE@ Totaly changed the calculation method!
        {                        
            // Only the first frame of a drag fails this test, apart from a stored position of
            // exactly 0, which is treated the same way. That frame just records the position and
            // keeps the current spin.
            if (lastTouchPos > 0)
            {
                float delta = touch.position.x - lastTouchPos;
                float eRToAngle = CalculateAngle(delta);
                
                // The ±0.1 pixel dead zone treats a still finger as a request to stop, so the
                // angle eases toward 0 rather than toward the idle speed.
                if (delta > 0.1f)
                {
                    // Moves 20% toward the target each frame. Starting from 0.15 with a target of
                    // 5: 0.15 + 4.85 × 0.2 = 1.12.
                    platformRotationAngle = Mathf.Lerp(platformRotationAngle, eRToAngle, 0.2f);     
                }
                else if(delta < -0.1f)
                {
                    platformRotationAngle = Mathf.Lerp(platformRotationAngle, -eRToAngle, 0.2f);     
                }
                else
                {
                    platformRotationAngle = Mathf.Lerp(platformRotationAngle, 0.0f, 0.2f);
                }
                
            }

            lastTouchPos = touch.position.x;

            trans.Rotate(axis, platformRotationAngle);
        }

        private void NOP(ObserverTouch ot)
        { // JUNK! One frame have passed after enum change, but we are still in previous state.
        }

#endregion

#region Messages

        /// <summary>
        /// Only refreshes the stored touch, which LateUpdate reads on the next frame.
        /// </summary>
        public override void HandleColliderMoving(ObserverTouch touch)
        {
            base.HandleColliderMoving(touch);

            this.touch = touch;
        }

        /// <summary>
        /// Switching to drag mode here, and back in TouchUp/TouchCancel, is what moves control
        /// between the two strategies.
        /// </summary>
        public override void HandleColliderTouchDown(ObserverTouch touch)
        {
            base.HandleColliderTouchDown(touch);

            if (rotableObject == RotableObjects.None)
            {
                AngleCalculationMethod = NOP;
            }
            else
            {
                AngleCalculationMethod = TouchAngleCalculation;
            }

            this.touch = touch;
        }

        public override void HandleColliderTouchUp(ObserverTouch touch)
        {
            base.HandleColliderTouchUp(touch);

            if (rotableObject == RotableObjects.None)
            {
                AngleCalculationMethod = NOP;
            }
            else
            {
                AngleCalculationMethod = NoTouchAngleCalculation;
            }

            // Cancel and release behave the same way: the spin eases back to idle from whatever
            // speed the drag reached.
            this.touch = null;
        }

        public override void HandleColliderTouchCancel(ObserverTouch touch)
        {
            base.HandleColliderTouchCancel(touch);

            if (rotableObject == RotableObjects.None)
            {
                AngleCalculationMethod = NOP;
            }
            else
            {
                AngleCalculationMethod = NoTouchAngleCalculation;
            }

            this.touch = null;
        }

#endregion

#region Camera Zoom Functionality

        /// <summary>
        /// Only ZoomCameraOld reads this value: the fraction of the viewport the vehicle should
        /// span at a 4:3 aspect ratio.
        /// </summary>
        public float targetCarViewportWidth = 0.8f; // Shows how much the current vehicle would be covered in period camera zoom!

        /// <summary>
        /// Animates the camera's local position from where it is now to (0, 0, cameraZPos), so
        /// local x and y always end at 0. Example: cameraZPos −4 gives a target of (0, 0, −4).
        /// Without a GameObjectAnimation component the camera does not move.
        /// </summary>
        public void ZoomCamera(GarageVehicle garageVehicle)
        {
            GameObjectAnimation animation = outsideCamera.GetComponent<GameObjectAnimation>();
            if (animation)
            {
                animation.Stop();
            }

            // As test, we will concentrate only on 'z' axis zoom.
            float change    = garageVehicle.cameraZPos;
            Vector3 diff    = change * Vector3.forward;

            if (animation)
            {
                animation.Stop();
                animation.animationData[0].positionFrom = outsideCamera.transform.localPosition;
                animation.animationData[0].positionTo   = diff;
                animation.Play();
            }
        }

        private void ZoomCameraOld(GarageVehicle garageVehicle)
        {
            // Returns without any change when PlacementManager.Instance.Cam is null.
            if (PlacementManager.Instance.Cam == null)                                                // Might not work if applied on both cameras!
            {
                return;
            }

            GameObjectAnimation animation = outsideCamera.GetComponent<GameObjectAnimation>();
            if (animation)
            {
                animation.Stop();
            }


            // Takes points MaxWidth to either side of the vehicle along the camera's right axis
            // and projects them into the viewport to measure how wide the vehicle appears.
            Vector3 vehicleRPos = garageVehicle.transform.position + outsideCamera.transform.right * garageVehicle.MaxWidth;
            Vector3 vehicleLPos = garageVehicle.transform.position - outsideCamera.transform.right * garageVehicle.MaxWidth;

            Vector3 vehicleRPosViewport = outsideCamera.WorldToViewportPoint(vehicleLPos);
            Vector3 vehicleLPosViewport = outsideCamera.WorldToViewportPoint(vehicleRPos);

            float currentVehicleViewportWidth = Mathf.Abs(vehicleLPosViewport.x - vehicleRPosViewport.x);

            float distanceToVehicleFromCamera = Vector3.Distance(outsideCamera.transform.position, garageVehicle.transform.position);

            // Calculate viewport values for comparison:

            float currentAspectRatio = ((float)Screen.width / (float)Screen.height);
            float targetAspectRatio = 4.0f / 3.0f;

            // Scales the target width by the aspect ratio relative to 4:3. At 16:9: 0.8 × 1.778 /
            // 1.333 ≈ 1.07.
            float targetVehicleViewportWidth = (targetCarViewportWidth * currentAspectRatio) / targetAspectRatio;

            // Apparent width scales inversely with distance. At distance 10, a current width of
            // 0.4 and a target of 0.8, the new distance is 5.
            float targetPositionZ = (distanceToVehicleFromCamera * currentVehicleViewportWidth) / targetVehicleViewportWidth;

            // The camera's own forward, expressed in its local space, is (0, 0, 1), so the move
            // runs along local z by the distance difference: 5 − 10 gives +5 forward.
            Vector3 cameraToVehicleDirectionVector = outsideCamera.transform.InverseTransformDirection(outsideCamera.transform.forward);

            Vector3 newPosition = -cameraToVehicleDirectionVector * (targetPositionZ - distanceToVehicleFromCamera);

            float angle = Vector3.Angle(outsideCamera.transform.forward, Vector3.down) * Mathf.Deg2Rad;

            // Splits the move between y and z by the camera's tilt from straight down. A camera
            // looking horizontally (90°) gets all of it on z: (0, 0, 5).
            Vector3 addition = new Vector3(0, -Mathf.Sign(newPosition.z) * Mathf.Cos(angle) * newPosition.magnitude,
                                            Mathf.Sign(newPosition.z) * Mathf.Sin(angle) * newPosition.magnitude);

            if (animation)
            {
                animation.Stop();
                animation.animationData[0].positionFrom = outsideCamera.transform.localPosition;
                animation.animationData[0].positionTo = addition;
                animation.Play();
            }
            else
            {
                // With no animation component, the offset is added to the current local position
                // instead of being used as an absolute target.
                outsideCamera.transform.localPosition += addition;
            }
        }

#endregion
    }
}
