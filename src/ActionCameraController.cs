using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using UnityEngine;

/// <summary>
/// The action camera: a camera placed beside the track (ActionCameraTriggerController moves it to
/// one of its positions) that, while active, stands in for the current view's camera and keeps
/// looking at the vehicle. The end of the game or a restart switches it off at once.
/// </summary>
public class ActionCameraController : MonoBehaviour
{
	public static ActionCameraController Instance { get; private set; }

	/// <summary>
	/// Vehicle speed (units per second) above which a trigger switches to the action camera.
	/// </summary>
	public float minSpeedForActionCamTrigger = 10f;

	/// <summary>
	/// Seconds the action camera stays on after DisactivateActionCam(false).
	/// </summary>
	public float disactivationDelay = 1f;

	public Camera cam;

	/// <summary>
	/// The view camera switched off while the action camera is on.
	/// </summary>
	private Camera viewCamera;

	private bool isActive;

	private void Awake()
	{
		Instance = this;
		cam.enabled = false;
		if (GameManager.Instance == null)
			GameManager.InstanceInit += HandleInstanceInit;
		else HandleInstanceInit();
	}

	private void OnDestroy()
	{
		GameManager.InstanceInit -= HandleInstanceInit;
		if (GameManager.Instance != null)
		{
			GameManager.Instance.GameFinished -= HandleGameFinished;
			GameManager.Instance.GameRestart -= HandleGameFinished;
		}
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private void HandleInstanceInit()
	{
		GameManager.InstanceInit -= HandleInstanceInit;
		GameManager.Instance.GameFinished += HandleGameFinished;
		GameManager.Instance.GameRestart += HandleGameFinished;
	}

	private void HandleGameFinished()
	{
		DisactivateActionCam(true);
	}

	public void ActivateActionCam()
	{
		CancelInvoke("Disactivate");
		if (isActive)
		{
			return;
		}
		isActive = true;
		CameraSettingsManager manager = CameraSettingsManager.Instance;
		if (manager != null)
		{
			viewCamera = manager.CurrentCamType == ParkingGame.Cameras.CameraType.Cabin ? manager.CabCamera : (manager.CarCamera != null ? manager.CarCamera.GetComponent<Camera>() : null);
			if (viewCamera != null)
			{
				viewCamera.enabled = false;
			}
		}
		cam.enabled = true;
		LateUpdate();
	}

	/// <summary>
	/// Switches back to the view camera, at once or after disactivationDelay seconds.
	/// </summary>
	public void DisactivateActionCam(bool immediately)
	{
		if (immediately)
		{
			CancelInvoke("Disactivate");
			Disactivate();
		}
		else if (isActive)
		{
			Invoke("Disactivate", disactivationDelay);
		}
	}

	private void Disactivate()
	{
		if (!isActive)
		{
			return;
		}
		isActive = false;
		cam.enabled = false;
		if (viewCamera != null)
		{
			viewCamera.enabled = true;
			viewCamera = null;
		}
	}

	private void LateUpdate()
	{
		if (isActive && GameManager.Instance != null && GameManager.Instance.Vehicle != null)
		{
			cam.transform.LookAt(GameManager.Instance.Vehicle.transform);
		}
	}
}
