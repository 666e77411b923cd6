/*
 * A trigger volume that swaps in its own car-camera limits while a vehicle or camera collider is
 * inside, and puts the previous values back once both have left. On entry, SaveSettings snapshots
 * the CameraSettingsManager car camera, blocks top view and applies this element's pitch range and
 * maximum distance. On exit, RestoreToSavedSettings writes the snapshot back. The isSaved flag
 * makes saves and restores alternate. GameManager events restore the snapshot on finish or restart
 * and reset the car count on level load. The limits are persisted through the elementParameters
 * dictionary.
 */
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Cameras
{
    public class CameraSettingsCollider : NestedLevelElement
    {
        /// <summary>
        /// Limits applied to the car camera while the volume is occupied. Only pitchAngleMin,
        /// pitchAngleMax and distanceMax are pushed in SaveSettings; heightMax is only loaded and
        /// saved.
        /// </summary>
        public float heightMax;
        public float pitchAngleMin;
        public float pitchAngleMax;
        public float distanceMax;

        /// <summary>
        /// Snapshot of the car camera taken by SaveSettings; it is only meaningful while isSaved is
        /// true.
        /// </summary>
        float heightTemp;
        float heightTempMax;

        float pitchAngleTemp;
        float pitchAngleTempMin;
        float pitchAngleTempMax;

        float distanceTemp;
        float distanceTempMin;
        float distanceTempMax;

        /// <summary>
        /// True between SaveSettings and RestoreToSavedSettings. It stops a second overlap from
        /// overwriting the snapshot with the overridden values.
        /// </summary>
        bool isSaved = false;
        private Collider currentCarTrigger;
        private Collider currentCameraTrigger;
        /// <summary>
        /// Number of vehicle colliders inside. With two cars inside, one exit leaves 1, so
        /// currentCarTrigger stays set.
        /// </summary>
        int carCounter = 0;
        /// <summary>
        /// Camera position at save time; a Center start is forced to Back and switched back to
        /// Center on restore.
        /// </summary>
        RelativeCameraPosition cameraEntrancePosition;
        private int vehicleLayer;
        private int cameraLayer;
        protected override void Awake()
        {
            base.Awake();
            cameraLayer = LayerMask.NameToLayer("Camera");
            vehicleLayer = LayerMask.NameToLayer("Vehicle");
            // GameManager may not exist yet during Awake, so subscription is deferred until its
            // InstanceInit event.
            if (GameManager.Instance == null)
                GameManager.InstanceInit += HandleInstanceInit;
            else HandleInstanceInit();
        }

        protected override void OnDestroy()
        {
            GameManager.InstanceInit -= HandleInstanceInit;

            if (GameManager.Instance != null)
            {
                GameManager.Instance.GameFinished -= HandleGameFinished;
                GameManager.Instance.LevelLoaded-=HandleLevelLoaded;
                GameManager.Instance.GameRestart -= HandleGameFinished;
            }
            base.OnDestroy();
        }

        private void HandleInstanceInit()
        {
            // Unsubscribes itself so the handlers are attached once even if InstanceInit fires
            // again.
            GameManager.InstanceInit -= HandleInstanceInit;
            GameManager.Instance.GameFinished += HandleGameFinished;
            GameManager.Instance.GameRestart += HandleGameFinished;
            GameManager.Instance.LevelLoaded+=HandleLevelLoaded;
        }

        private void HandleGameFinished()
        {
            // Cancels a pending delayed save so it cannot reapply the overrides after the restore
            // below.
            StopAllCoroutines();
            if (isSaved)
                RestoreToSavedSettings();
        }

        void HandleLevelLoaded(){
            // Resets the count so leftover enters from the previous level cannot keep the car slot
            // occupied.
            carCounter = 0;
        }
        void OnTriggerEnter(Collider other)
        {
            bool isCameraTrigger = other.gameObject.layer == cameraLayer;
            bool isVehicleTrigger = other.gameObject.layer == vehicleLayer;

            if (isVehicleTrigger)
            {
                currentCarTrigger = other;
                carCounter++;
            }
            else if (isCameraTrigger)
            {
                currentCameraTrigger = other;
            }
            else
            {
                // Colliders on other layers neither save nor start a delayed check.
                return;
            }
            // A vehicle saves at once. A camera, or a vehicle arriving while already saved, goes
            // through waitEntrance instead. That coroutine saves only if a camera trigger is still
            // inside after 0.5 s.
            if (isVehicleTrigger && !isSaved)
            {
                SaveSettings();
            }
            else
            {
                StartCoroutine(waitEntrance());
            }
        }

        IEnumerator waitEntrance()
        {
            yield return new WaitForSeconds(0.5f);
            if (currentCameraTrigger != null && !isSaved)
            {
                SaveSettings();
            }
        }
        IEnumerator waitExit()
        {
            yield return new WaitForSeconds(0.5f);
            // Rechecks after 0.5 s, so a camera that leaves and re-enters within that window keeps
            // the overrides.
            if (currentCarTrigger == null && currentCameraTrigger == null && isSaved)
            {
                RestoreToSavedSettings();
            }
        }


        IEnumerator delay()
        {
            yield return new WaitForSeconds(0.3f);
            if (currentCameraTrigger != null && !isSaved)
            {
                SaveSettings();
            }
        }

        IEnumerator delayExit()
        {
            yield return new WaitForSeconds(0.3f);
            if (currentCarTrigger == null && currentCameraTrigger == null && isSaved)
            {
                RestoreToSavedSettings();
            }
        }

        void OnTriggerExit(Collider other)
        {
            bool isCameraTrigger =
                other.gameObject.layer == LayerMask.NameToLayer("Camera");
            bool isVehicleTrigger =
                other.gameObject.layer == LayerMask.NameToLayer("Vehicle");

            if (isVehicleTrigger)
            {
                carCounter--;
                if (carCounter == 0)
                {
                    currentCarTrigger = null;
                }
            }
            else if (isCameraTrigger)
            {
                currentCameraTrigger = null;
            }
            else
            {
                return;
            }
            // Restores only when neither slot is occupied. A vehicle exit restores immediately,
            // while a camera exit restores through the delayed waitExit check.
            if (currentCameraTrigger == null && currentCarTrigger == null && isSaved)
            {
                if (isVehicleTrigger)
                    RestoreToSavedSettings();
                else if(currentCameraTrigger ==null && currentCarTrigger==null)
                {
                    StartCoroutine(waitExit());
                }
            }
        }

        void SaveSettings()
        {
            // The current distance and pitch are not changed here, only the limits; distanceMin
            // keeps its existing value.
            CameraSettingsManager.Instance.BlockTopView = true;
            isSaved = true;
            distanceTemp = CameraSettingsManager.Instance.CarCamera.distance;
            pitchAngleTemp = CameraSettingsManager.Instance.CarCamera.pitchAngle;

            pitchAngleTempMin = CameraSettingsManager.Instance.CarCamera.pitchAngleMin;
            pitchAngleTempMax = CameraSettingsManager.Instance.CarCamera.pitchAngleMax;

            distanceTempMin = CameraSettingsManager.Instance.CarCamera.distanceMin;
            distanceTempMax = CameraSettingsManager.Instance.CarCamera.distanceMax;

            cameraEntrancePosition = CameraSettingsManager.Instance.CurrentCameraPosition;
            if (cameraEntrancePosition == RelativeCameraPosition.Center)
            {
                CameraSettingsManager.Instance.SetOutsideCameraPosition(RelativeCameraPosition.Back);
            }
            CameraSettingsManager.Instance.CarCamera.pitchAngleMin = pitchAngleMin;
            CameraSettingsManager.Instance.CarCamera.pitchAngleMax = pitchAngleMax;
            CameraSettingsManager.Instance.CarCamera.distanceMax = distanceMax;
        }

        void RestoreToSavedSettings()
        {
            // Restores the current pitch and distance as well as the limits, so the camera returns
            // to its pre-entry framing.
            CameraSettingsManager.Instance.BlockTopView = false;
            if (cameraEntrancePosition == RelativeCameraPosition.Center)
            {
                CameraSettingsManager.Instance.SetOutsideCameraPosition(RelativeCameraPosition.Center);
            }
            CameraSettingsManager.Instance.CarCamera.pitchAngle = pitchAngleTemp;
            CameraSettingsManager.Instance.CarCamera.distance = distanceTemp;

            CameraSettingsManager.Instance.CarCamera.pitchAngleMin = pitchAngleTempMin;
            CameraSettingsManager.Instance.CarCamera.pitchAngleMax = pitchAngleTempMax;

            CameraSettingsManager.Instance.CarCamera.distanceMin = distanceTempMin;
            CameraSettingsManager.Instance.CarCamera.distanceMax = distanceTempMax;
            isSaved = false;
        }
        protected override void ElementParametersLoaded()
        {
            base.ElementParametersLoaded();
            if (elementParameters != null)
            {
                // The values are unboxed with (float) casts, so each entry must be a boxed float;
                // any other boxed type throws InvalidCastException. With a null dictionary the
                // current field values stay.
                heightMax = (float)elementParameters["heightMax"];

                pitchAngleMin = (float)elementParameters["pitchAngleMin"];
                pitchAngleMax = (float)elementParameters["pitchAngleMax"];

                distanceMax = (float)elementParameters["distanceMax"];
            }
        }

        protected override void ElementParametersSaving()
        {
            base.ElementParametersSaving();
            if (elementParameters == null)
            {
                // Creates the dictionary on first save; the four keys written below match those
                // read in ElementParametersLoaded.
                elementParameters = new Dictionary<object, object>();
            }

            elementParameters["heightMax"] = heightMax;

            elementParameters["pitchAngleMin"] = pitchAngleMin;
            elementParameters["pitchAngleMax"] = pitchAngleMax;

            elementParameters["distanceMax"] = distanceMax;
        }
    }
}
