using Garage;
using ParkingGame.Gameplay;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The garage, right of the menus: a slide list of the two vehicles (CarElement, TruckElement: tap one to
		/// choose it), the platform showing the chosen vehicle (GarageCar or GarageTruck) turned by GarageRotation
		/// (drag on GarageTurntable; idle it spins slowly) with the garage camera zooming to each vehicle, the colour
		/// swatches Color0 (the vehicle's own colour) to Color3, and the GarageStatus text naming the vehicle, its
		/// colour and its upgrade level, set whenever the vehicle or its colour changes.
		/// </summary>
		static void MenuGarage(Transform root)
		{
			GameObject garage = Make("Garage", root, new Vector3(6f, 0f, 0f));
			garage.AddComponent<GarageManager>().colorPicker = true;

			GameObject list = Make("GarageVehicleList", garage.transform, new Vector3(0f, 2.5f, 0f));
			list.AddComponent<BoxCollider>().size = new Vector3(5f, 1f, 0.1f);
			list.AddComponent<ExtendedObserverCollider>();
			SlideList slideList = list.AddComponent<SlideList>();
			slideList.elementSpacing = 2f;
			list.AddComponent<RefreshCurrentGarageVehicleOnSlideListWhenItWasChangedOutside>().slideList = slideList;
			GarageElement(list.transform, "CarElement", VehicleType.Car);
			GarageElement(list.transform, "TruckElement", VehicleType.Truck);

			GameObject platformParent = Make("GaragePlatformParent", garage.transform, new Vector3(0f, 0.5f, 0f));
			GameObject platform = Make("GaragePlatform", platformParent.transform);
			platform.AddComponent<GarageVehiclesList>().slideList = slideList;
			GarageVehicle car = Make("GarageCar", platform.transform).AddComponent<GarageVehicle>();
			car.vehicleType = VehicleType.Car;
			car.defaultColor = Color.red;
			car.cameraZPos = -6f;
			GarageVehicle truck = Make("GarageTruck", platform.transform).AddComponent<GarageVehicle>();
			truck.vehicleType = VehicleType.Truck;
			truck.defaultColor = Color.blue;
			truck.cameraZPos = -9f;
			truck.MaxWidth = 1.3f;

			// The garage's own camera stays disabled: it is only moved (zoomed), the menu's cameras do the seeing.
			GameObject cameraParent = Make("GarageCameraParent", garage.transform);
			GameObject garageCamera = Make("GarageCamera", cameraParent.transform, new Vector3(0f, 0f, -10f));
			UnityEngine.Camera outsideCamera = garageCamera.AddComponent<UnityEngine.Camera>();
			outsideCamera.enabled = false;
			garageCamera.AddComponent<GameObjectAnimation>().animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Move, isUsed = true } };

			GameObject turntable = Make("GarageTurntable", garage.transform, new Vector3(0f, 0.5f, 0f));
			turntable.AddComponent<BoxCollider>().size = new Vector3(5f, 1.6f, 0.1f);
			turntable.AddComponent<ExtendedObserverCollider>();
			GarageRotation rotation = turntable.AddComponent<GarageRotation>();
			rotation.rotableObject = GarageRotation.RotableObjects.Platform;
			rotation.platformParent = platformParent.transform;
			rotation.outsideCameraParent = cameraParent.transform;
			rotation.outsideCamera = outsideCamera;
			rotation.platformObject = platform.transform;

			GameObject colors = Make("GarageColors", garage.transform, new Vector3(0f, -1.8f, 0f));
			Color[] swatches = { Color.white, Color.yellow, Color.green, Color.black };
			for (int i = 0; i < swatches.Length; i++)
			{
				GameObject swatch = Make("Color" + i, colors.transform, new Vector3(-1.5f + i, 0f, 0f));
				swatch.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
				swatch.AddComponent<ExtendedObserverCollider>();
				swatch.AddComponent<Button>();
				swatch.AddComponent<exSprite>().color = swatches[i];
				swatch.AddComponent<GarageColor>().sprite = swatch.GetComponent<exSprite>();
			}
			GameObject marker = Make("GarageColorMarker", garage.transform, new Vector3(0f, -1.8f, 0f));
			GameObjectAnimation indicator = Make("ColorIndicator", marker.transform, new Vector3(-1.5f, 0f, 0f)).AddComponent<GameObjectAnimation>();
			indicator.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Move, isUsed = true } };
			colors.AddComponent<GarageColorsList>().currentColorIndicatorAnimation = indicator;

			GameObject garageStatus = Make("GarageStatus", garage.transform, new Vector3(0f, -3f, 0f));
			garageStatus.AddComponent<exSpriteFont>();
			garageStatus.AddComponent<Readout>();
			garage.GetComponent<GarageManager>().GarageVehicleChanged += GarageShowStatus;
			colors.GetComponent<GarageColorsList>().GarageVehicleColorChanged += id => GarageShowStatus(GarageVehiclesList.Instance.CurrentGarageVehicle);
		}

		/// <summary>
		/// The round's upgrade controls in the game scene: the game's GarageUpgradesTest overlay with its "-" and "+"
		/// buttons (gui - / gui +), which change the level's vehicle's upgrade level and restart the level, and its label
		/// naming the vehicle and its upgrade level.
		/// </summary>
		static void GameGarage(Transform root)
		{
			Make("GarageUpgrades", root).AddComponent<GarageUpgradesTest>();
		}

		static void GarageShowStatus(GarageVehicle vehicle)
		{
			GameObject status = GameObject.Find("GarageStatus");
			if (status == null) return;
			GarageVehicleSerializableParameters parameters = GarageConfigDataManager.Instance.Config.GetSerializableParameters(vehicle.vehicleType);
			status.GetComponent<exSpriteFont>().text = vehicle.vehicleType + ", colour " + vehicle.CurrentColorID + ", upgrade " + parameters.upgradeLevel + "/" + parameters.maxUpgradeLevel;
		}

		/// <summary>An element of the vehicle list: tap it to choose its vehicle.</summary>
		static void GarageElement(Transform list, string name, VehicleType vehicleType)
		{
			GameObject element = Make(name, list, new Vector3(0f, 0f, -0.5f));
			element.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.8f, 0.1f);
			element.AddComponent<ExtendedObserverCollider>();
			element.AddComponent<Button>();
			element.AddComponent<SetVehicleTypeCommand>().vehicleType = vehicleType;
			element.AddComponent<ListElement>();
			element.AddComponent<GarageVehicleTypeID>().vehicleType = vehicleType;
			element.AddComponent<exSpriteFont>().text = vehicleType.ToString();
		}
	}
}
