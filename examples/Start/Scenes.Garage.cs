using Garage;
using ParkingGame.Gameplay;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The garage, right of the menus: a slide list of the two vehicles (CarElement, TruckElement: tap one, or drag
		/// the GarageVehicleList, to choose it), the platform showing the chosen vehicle (GarageCar or GarageTruck) turned by GarageRotation
		/// (drag on GarageTurntable; idle it spins slowly) with the garage camera zooming to each vehicle, the colour
		/// swatches Color0 (the vehicle's own colour) to Color3, and the GarageStatus text naming the vehicle, its
		/// colour and its upgrade level, set whenever the vehicle or its colour changes. The GarageModel readout tells
		/// the colour the shown vehicle's model is painted.
		/// </summary>
		static void MenuGarage(Transform root)
		{
			GameObject garage = Make("Garage", root, new Vector3(6f, 0f, 0f));
			garage.AddComponent<GarageManager>().colorPicker = true;

			// The elements ride on a content above the list's middle, so a drag can begin on the list itself.
			GameObject list = Make("GarageVehicleList", garage.transform, new Vector3(0f, 2.2f, 0f));
			list.AddComponent<BoxCollider>().size = new Vector3(5f, 1.2f, 0.1f);
			list.AddComponent<ExtendedObserverCollider>();
			SlideList slideList = list.AddComponent<SlideList>();
			slideList.elementSpacing = 2f;
			slideList.content = Make("GarageVehicleContent", list.transform, new Vector3(0f, 0.5f, 0f)).transform;
			list.AddComponent<RefreshCurrentGarageVehicleOnSlideListWhenItWasChangedOutside>().slideList = slideList;
			GarageElement(slideList.content, "CarElement", VehicleType.Car);
			GarageElement(slideList.content, "TruckElement", VehicleType.Truck);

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
			foreach (GarageVehicle model in new[] { car, truck }) VehicleModel(model.transform);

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

			GameObject status = Make("GarageStatus", garage.transform, new Vector3(0f, -3f, 0f));
			status.AddComponent<exSpriteFontLayout>().SpriteFont = status.AddComponent<exSpriteFont>();
			status.AddComponent<Readout>();
			GarageListParts(garage.transform, slideList, platformParent.transform);
			garage.GetComponent<GarageManager>().GarageVehicleChanged += GarageShowStatus;
			colors.GetComponent<GarageColorsList>().GarageVehicleColorChanged += id => GarageShowStatus(GarageVehiclesList.Instance.CurrentGarageVehicle);
			Readout.Add(garage.transform, "GarageModel", () => ModelColor(GarageVehiclesList.Instance.CurrentGarageVehicle.gameObject));
		}

		/// <summary>A vehicle's model: a blank placeholder renderer with a plain material of its own.</summary>
		static void VehicleModel(Transform vehicle)
		{
			Make("Model", vehicle).AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
		}

		/// <summary>The colour of the vehicle's model, as its readout tells it.</summary>
		static string ModelColor(GameObject vehicle)
		{
			Renderer model = System.Array.Find(vehicle.GetComponentsInChildren<Renderer>(), r => r.sharedMaterial != null);
			return vehicle.name + (model == null ? " has no model" : " model colour " + model.sharedMaterial.color);
		}

		/// <summary>
		/// The round's upgrade controls in the game scene: the game's GarageUpgradesTest overlay with its "-" and "+"
		/// buttons (gui - / gui +), which change the level's vehicle's upgrade level and restart the level, and its label
		/// naming the vehicle and its upgrade level. The VehicleColor readout tells the colour of the level's vehicle.
		/// </summary>
		static void GameGarage(Transform root)
		{
			Make("GarageUpgrades", root).AddComponent<GarageUpgradesTest>();
			Readout.Add(root, "VehicleColor", () => GameManager.Instance == null || GameManager.Instance.Vehicle == null ? "" : ModelColor(GameManager.Instance.Vehicle.gameObject));
		}

		static void GarageShowStatus(GarageVehicle vehicle)
		{
			GameObject status = GameObject.Find("GarageStatus");
			if (status == null) return;
			GarageVehicleSerializableParameters parameters = GarageConfigDataManager.Instance.Config.GetSerializableParameters(vehicle.vehicleType);
			status.GetComponent<exSpriteFontLayout>().text = vehicle.vehicleType + ", colour " + vehicle.CurrentColorID + ", upgrade " + parameters.upgradeLevel + "/" + parameters.maxUpgradeLevel;
		}

		/// <summary>
		/// The vehicle list's helpers: the page dots and the GaragePrevButton / GarageNextButton arrows (ElementIndicator;
		/// an arrow hides at its end), the clip rect handed to the elements' material (ListClipping), the elements out of
		/// focus moved to the GUIInvisible layer (SlideListElementHider), a backdrop sprite scaled to the screen's aspect,
		/// and the platform's shadow (GaragePlatformShadow) turning with the platform (FolowObjectRotation).
		/// </summary>
		static void GarageListParts(Transform garage, SlideList slideList, Transform platformParent)
		{
			GameObject indicator = Make("GarageIndicator", garage, new Vector3(0f, 3.5f, 0f));
			GameObject dot = Make("GarageDot", indicator.transform);
			dot.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.1f);
			dot.AddComponent<ExtendedObserverCollider>();
			SwitchButton dotSwitch = dot.AddComponent<SwitchButton>();
			dotSwitch.stateOn = Make("DotOn", dot.transform);
			dotSwitch.stateOn.AddComponent<exSpriteFont>().text = "o";
			dotSwitch.stateOff = Make("DotOff", dot.transform);
			dotSwitch.stateOff.AddComponent<exSpriteFont>().text = ".";
			dot.SetActive(false);
			ElementIndicator elementIndicator = indicator.AddComponent<ElementIndicator>();
			elementIndicator.slideList = slideList;
			elementIndicator.indicatorModel = dotSwitch;
			elementIndicator.buttonNext = GarageArrow(indicator.transform, "GarageNextButton", ">");
			elementIndicator.buttonPrevius = GarageArrow(indicator.transform, "GaragePrevButton", "<");

			ListClipping clipping = slideList.gameObject.AddComponent<ListClipping>();
			clipping.list = slideList;
			clipping.elementMaterials = new[] { new Material(Shader.Find("Standard")) };
			slideList.gameObject.AddComponent<SlideListElementHider>().hideArea = SlideListElementHider.HideArea.ListVisibleArea;

			SetSpriteScaleToAspect backdrop = Make("GarageBackdrop", garage, new Vector3(0f, 0f, 3f)).AddComponent<SetSpriteScaleToAspect>();
			backdrop.sprite = backdrop.gameObject.AddComponent<exSprite>();
			backdrop.aspectMin = new Vector2(4f, 3f);
			backdrop.aspectMax = new Vector2(16f, 9f);
			backdrop.scaleMin = 1f;
			backdrop.scaleMax = 1.5f;

			FolowObjectRotation shadow = Make("GaragePlatformShadow", garage, platformParent.localPosition).AddComponent<FolowObjectRotation>();
			shadow.anchor = platformParent;
			shadow.axisY = true;
		}

		static Button GarageArrow(Transform parent, string name, string label)
		{
			GameObject arrow = Make(name, parent);
			arrow.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.5f, 0.1f);
			arrow.AddComponent<ExtendedObserverCollider>();
			arrow.AddComponent<exSpriteFont>().text = label;
			return arrow.AddComponent<Button>();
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
