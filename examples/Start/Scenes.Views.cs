using ParkingGame.Cameras;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The camera helpers beside the game's cameras: the follow camera, the one that shows the world, caps the
		/// frame rate (CameraQualitySettings) and offers a text field for its far clip plane (GUICameraFarClipPlane);
		/// a side camera (SideScrollerCamera) keeps above and behind the vehicle, aimed at it; the cab
		/// camera looks around (MouseLook) while a finger drags the LookPad (its DynamicDpad) below the
		/// view. The readouts FarClip, SideCamera, CabLook and Billboards (the waypoint labels turned to
		/// the camera by LookAtCamera, the coin's sprite turned as the camera by RotateAsCamera) show them.
		/// </summary>
		static void GameViews(Transform rig, Transform hud, GameObject follow, Transform cabCam, Vehicle vehicle)
		{
			UnityEngine.Camera followCam = follow.GetComponent<UnityEngine.Camera>();
			follow.AddComponent<CameraQualitySettings>();
			follow.AddComponent<GUICameraFarClipPlane>();
			Readout.Add(hud, "FarClip", () => "Follow camera far clip " + followCam.farClipPlane + ", frame rate " + Application.targetFrameRate);

			GameObject side = Make("Side Camera", rig);
			side.AddComponent<UnityEngine.Camera>().enabled = false;
			SideScrollerCamera sideCamera = side.AddComponent<SideScrollerCamera>();
			if (vehicle != null) sideCamera.target = vehicle.gameObject;
			Readout.Add(hud, "SideCamera", () => "Side camera at " + side.transform.position + ", aimed " + side.transform.forward);

			GameObject pad = Make("LookPad", hud, new Vector3(0f, -8f, 0f));
			pad.AddComponent<BoxCollider>().size = new Vector3(3f, 1.2f, 0.1f);
			cabCam.gameObject.AddComponent<DynamicDpad>().observerCollider = pad.AddComponent<ObserverCollider>();
			cabCam.gameObject.AddComponent<MouseLook>();
			Readout.Add(hud, "CabLook", () => "Cab camera look " + cabCam.localEulerAngles + ", pad " + cabCam.GetComponent<DynamicDpad>().Axes);

			Readout.Add(hud, "Billboards", () =>
			{
				Transform cam = CameraSettingsManager.Instance.CarCamera.transform;
				LookAtCamera label = Object.FindObjectOfType<LookAtCamera>();
				GameObject sprite = GameObject.Find("CoinSprite");
				return (label == null ? "" : label.transform.parent.name + " label faces " + label.transform.forward + ", camera lies " + (cam.position - label.transform.position).normalized + "; ")
					+ (sprite == null ? "" : "coin sprite turned " + sprite.transform.eulerAngles + ", camera " + cam.eulerAngles);
			});
		}
	}
}
