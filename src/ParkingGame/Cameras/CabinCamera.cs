/*
 * Drives the in-cabin camera rig and its mirror cameras. Awake registers the cabin camera with
 * CameraSettingsManager and subscribes to GameManager events. Each vehicle load parents the rig to
 * the vehicle and places the cameras from the current vehicle's camera settings, while finishing,
 * restarting or preloading a level detaches the rig again. Update eases the cabin camera toward
 * angleX and angleY every frame.
 */
using System;
using ParkingGame.Gameplay;
using ParkingGame.VehicleSettings;
using UnityEngine;

namespace ParkingGame.Cameras
{
	public class CabinCamera : MonoBehaviour
	{
		[Serializable]
		public class MirrorCameras
		{
			public Camera leftMirror;

			public Camera rightMirror;

			public Camera middleMirror;
		}

		[Serializable]
		public class CamerasPlacement
		{
			public TransformValue cabSensorOffset;

			public TransformValue mirrorPlacement;

			public CamerasPlacement(TransformValue cabSensorOffset, TransformValue mirrorPlacement)
			{
				this.cabSensorOffset = cabSensorOffset;
				this.mirrorPlacement = mirrorPlacement;
			}
		}

		public float angleX;

		public float angleY;

		public Transform cabCam;

		public MirrorCameras mirrorCameras;

		/// <summary>
		/// Scales the per-frame Lerp factor: at 60 frames a second, each frame closes 5 percent of
		/// the remaining gap.
		/// </summary>
		private float angleSpeed = 3f;

		private void Awake()
		{
			CameraSettingsManager.Instance.RegisterCabinCam(cabCam.GetComponent<Camera>());
			GameManager.Instance.VehicleLoaded += HandleCarLoaded;
			GameManager.Instance.GameFinished += HandleGameFinished;
			GameManager.Instance.GameRestart += HandleGameFinished;
			GameManager.Instance.LevelPreload += HandleGameFinished;
		}

		private void OnDestroy()
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.VehicleLoaded -= HandleCarLoaded;
				GameManager.Instance.GameFinished -= HandleGameFinished;
				GameManager.Instance.GameRestart -= HandleGameFinished;
				GameManager.Instance.LevelPreload -= HandleGameFinished;
			}
		}

		private void HandleCarLoaded()
		{
			PlaceCabinCamera(VehicleSettingsManager.Instance.CurrentVehicleSettings.CameraSettings);
		}

		public void PlaceCabinCamera(CarCameraSettings cameraPlacement)
		{
			// With no vehicle loaded, nothing is moved. Otherwise the rig snaps onto the vehicle's
			// origin with identity rotation and unit scale.
			if (GameManager.Instance.Vehicle != null)
			{
				base.transform.parent = GameManager.Instance.Vehicle.transform;
				base.transform.localRotation = Quaternion.identity;
				base.transform.localPosition = Vector3.zero;
				base.transform.localScale = Vector3.one;
				cabCam.localRotation = Quaternion.Euler(cameraPlacement.CabCameraPlacement.CabSensorOffset.Rotation);
				cabCam.localPosition = cameraPlacement.CabCameraPlacement.CabSensorOffset.Position;
				// angleX and angleY are seeded from the offset so Update holds this pose. Update
				// builds its target from a Vector2, so any z roll in the offset is eased back to
				// 0.
				angleX = cameraPlacement.CabCameraPlacement.CabSensorOffset.Rotation.x;
				angleY = cameraPlacement.CabCameraPlacement.CabSensorOffset.Rotation.y;
				if (mirrorCameras.leftMirror != null)
				{
					if (cameraPlacement.UseMirrors)
					{
						// The left mirror reuses the right mirror's placement reflected across x,
						// with position x, rotation y and rotation z negated. A right mirror at
						// (0.9, 1.2, 0.5) with rotation (5, 20, 3) gives a left mirror at (-0.9,
						// 1.2, 0.5) with rotation (5, -20, -3).
						Vector3 position = cameraPlacement.CabCameraPlacement.MirrorPlacement.Position;
						position.x = 0f - position.x;
						Vector3 rotation = cameraPlacement.CabCameraPlacement.MirrorPlacement.Rotation;
						rotation.y = 0f - rotation.y;
						rotation.z = 0f - rotation.z;
						mirrorCameras.leftMirror.transform.localPosition = position;
						mirrorCameras.leftMirror.transform.localRotation = Quaternion.Euler(rotation);
						mirrorCameras.leftMirror.enabled = true;
					}
					else
					{
						mirrorCameras.leftMirror.enabled = false;
					}
				}
				if (mirrorCameras.rightMirror != null)
				{
					if (cameraPlacement.UseMirrors)
					{
						mirrorCameras.rightMirror.transform.localPosition = cameraPlacement.CabCameraPlacement.MirrorPlacement.Position;
						mirrorCameras.rightMirror.transform.localRotation = Quaternion.Euler(cameraPlacement.CabCameraPlacement.MirrorPlacement.Rotation);
						mirrorCameras.rightMirror.enabled = true;
					}
					else
					{
						mirrorCameras.rightMirror.enabled = false;
					}
				}
				if (!(mirrorCameras.middleMirror != null))
				{
					return;
				}
				// The middle mirror needs both UseMirrors and UseMiddleMirror, and it uses its own
				// placement.
				if (cameraPlacement.UseMirrors && cameraPlacement.UseMiddleMirror)
				{
					mirrorCameras.middleMirror.transform.localPosition = cameraPlacement.CabCameraPlacement.MirrorPlacementMiddle.Position;
					mirrorCameras.middleMirror.transform.localRotation = Quaternion.Euler(cameraPlacement.CabCameraPlacement.MirrorPlacementMiddle.Rotation);
					mirrorCameras.middleMirror.enabled = true;
				}
				else
				{
					mirrorCameras.middleMirror.enabled = false;
				}
			}
		}

		private void HandleGameFinished()
		{
			// Moves the rig to the scene root, where it keeps its world pose until the next
			// vehicle load reparents it.
			base.transform.parent = null;
		}

		private void Update()
		{
			cabCam.localRotation = Quaternion.Lerp(cabCam.localRotation, Quaternion.Euler(new Vector2(angleX, angleY)), Time.deltaTime * angleSpeed);
		}
	}
}
