// The start's per-device part of the menu: the device the start plays (screen size and model, from settings), and the
// game's components that adapt objects to the device's screen, model and performance class.
using System;
using Performance;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// With fresh managers (the application starting): the screen size from PARKING_SCREEN ("WIDTHxHEIGHT", else
		/// 1280x720) and the device model from PARKING_DEVICE_MODEL (an iOSDeviceType name such as iPhone4, else "PC"),
		/// the ScreenChangeHandler and the PMMemoryCounter on the managers. In the menu: the OptionsButton grows and the
		/// Currency display moves on small screens; the HD or SD screen label; MenuSparkles, an animated decoration
		/// that slow classes and an iPhone4 go without (the animation is dropped at start, the object whenever the class
		/// is Slow); the menu camera's skybox, off for the same; a Backdrop whose texture is loaded in HD or low
		/// resolution by screen and memory, drawn in the transparent queue. DeviceReport (a readout) tells them.
		/// </summary>
		static void MenuDevices(Transform root, Transform managers)
		{
			if (managers != null)
			{
				string[] screen = (Environment.GetEnvironmentVariable("PARKING_SCREEN") ?? string.Empty).Split('x');
				if (screen.Length == 2 && int.TryParse(screen[0], out int width) && int.TryParse(screen[1], out int height)) Host.SetScreen(width, height);
				string model = Environment.GetEnvironmentVariable("PARKING_DEVICE_MODEL");
				if (!string.IsNullOrEmpty(model)) Host.SetDeviceModel(model);
				managers.gameObject.AddComponent<ScreenChangeHandler>();
				managers.gameObject.AddComponent<PMMemoryCounter>();
			}
			iOSDeviceType[] slowDevices = { iOSDeviceType.iPhone4 };

			GameObject options = GameObject.Find("OptionsButton");
			options.AddComponent<ScaleObjectToDevice>();
			GameObject currency = GameObject.Find("Currency");
			currency.AddComponent<MoveObjectOnDevice>().positionChangeVector = new Vector3(0f, -0.5f, 0f);

			ScreenLabel(root, "HDScreenLabel", "HD screen", true);
			ScreenLabel(root, "SDScreenLabel", "SD screen", false);

			GameObject sparkles = Make("MenuSparkles", root, new Vector3(-7f, 3.5f, 0f));
			sparkles.AddComponent<exSpriteFont>().text = "* * *";
			sparkles.AddComponent<Animation>().AddClip(new AnimationClip { name = "Twinkle", length = 1f }, "Twinkle");
			DestroyOnSpecifiedDevices hide = sparkles.AddComponent<DestroyOnSpecifiedDevices>();
			hide.performanceClass = DevicePerformanceClass.Slow;
			hide.devices = new iOSDeviceType[0];
			DestroyAnimOnSpecifiedDevices still = sparkles.AddComponent<DestroyAnimOnSpecifiedDevices>();
			still.performanceClass = DevicePerformanceClass.Slow;
			still.devices = slowDevices;

			UnityEngine.Camera menuCamera = GameObject.Find("Menu Camera").GetComponent<UnityEngine.Camera>();
			DisableSkyboxOnDevices skybox = menuCamera.gameObject.AddComponent<DisableSkyboxOnDevices>();
			skybox.disabledPerformanceClass = DevicePerformanceClass.Slow;
			skybox.disabledDevices = slowDevices;

			GameObject backdrop = Make("Backdrop", root, new Vector3(0f, 0f, 5f));
			Material backdropMaterial = new Material(Shader.Find("Unlit/Transparent"));
			MeshRenderer backdropRenderer = backdrop.AddComponent<MeshRenderer>();
			backdropRenderer.sharedMaterial = backdropMaterial;
			backdrop.AddComponent<TextureQualityLoader>().materialData = new[]
			{
				new TextureQualityLoader.MaterialData
				{
					material = backdropMaterial,
					pathHiResAndroid_no_alpha = "Textures/Backdrop_hd", pathHiResAndroid_alpha = "Textures/Backdrop_hd_alpha",
					pathLowResAndroid_no_alpha = "Textures/Backdrop_low", pathLowResAndroid_alpha = "Textures/Backdrop_low_alpha"
				}
			};
			// After the texture is in, the renderer takes its own copy of the material for the queue.
			backdrop.AddComponent<SetRenderQueue>();

			Readout.Add(root, "DeviceReport", () =>
			{
				Material shown = backdropRenderer.sharedMaterial;
				return "screen " + Screen.width + "x" + Screen.height + ", device " + SystemInfo.deviceModel
					+ ", options scale " + options.transform.localScale.x + ", currency y " + currency.transform.position.y
					+ ", sparkles " + (sparkles.activeSelf ? sparkles.GetComponent<Animation>() != null ? "animated" : "still" : "off")
					+ ", skybox " + (menuCamera.clearFlags == CameraClearFlags.Skybox ? "on" : "off")
					+ ", backdrop " + (shown.mainTexture != null ? shown.mainTexture.name : "-") + " queue " + shown.renderQueue;
			});
		}

		/// <summary>A label shown only on an HD screen (inHD), or only on a smaller one.</summary>
		static void ScreenLabel(Transform root, string name, string text, bool inHD)
		{
			GameObject label = Make(name, root, new Vector3(-7f, 4.5f, 0f));
			label.AddComponent<exSpriteFont>().text = text;
			label.AddComponent<EnableObjectForDevice>().enabledInHD = inHD;
		}
	}
}
