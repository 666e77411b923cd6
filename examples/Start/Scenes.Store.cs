// The store's part of the menu scene: store, device performance, audio and dimming, the currency display, and
// buttons for the store's commands, the quality classes and the sound volume.
using IAP;
using Performance;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The managers (once), the dimmer, the Currency display, and tappable buttons: AddCurrencyButton (+100),
		/// UnlockLevelsButton (unlocks all levels once iap_level_all is owned or the stars reach it, else opens
		/// StarsPurchaseMenu) with its UnlockLevelsPrice, SkipLevelButton (buys iap_skip_level with currency, else the
		/// smallest currency pack with real money) with its SkipLevelPrice, BuyCoinsButton (a real-money pack),
		/// RestoreButton, AddHintButton / UseHintButton (only with a hint held) / BuyHintsButton (opens CurrencyIAPMenu
		/// for iap_item_pack) with the HintCount text; QualitySlowButton,
		/// QualityMediumButton, QualityFastButton (the device's performance class) with scenery whose shader, lighting
		/// and fog follow the class; VolumeDownButton / VolumeUpButton on the sound volume bar (each plays the Button cue); SettingsReport tells
		/// the class, shader, lighting, fog and volume.
		/// </summary>
		static void MenuStore(Transform root, Transform managers)
		{
			if (managers != null)
			{
				Make("Store Manager", managers).AddComponent<StoreManager>();
				Make("Device Performance", managers).AddComponent<DevicePerformance>();

				GameObject audio = Make("Audio Manager", managers);
				AudioManager audioManager = audio.AddComponent<AudioManager>();
				audioManager.soundSource = audio.AddComponent<AudioSource>();
				audioManager.musicSource = audio.AddComponent<AudioSource>();
				// The sound cues' clips, one per Sound, as blank placeholders named after the cue.
				audioManager.clips = System.Array.ConvertAll(System.Enum.GetNames(typeof(Sound)), cue => new AudioClip { name = cue });
			}

			GameObject dimm = Make("Dimm Manager", root);
			GameObject everything = Make("Dimm Everything", dimm.transform);
			everything.SetActive(false);
			dimm.AddComponent<DimmManager>().everythingDimm = everything;

			GameObject currency = StoreCount(Make("Currency", root, new Vector3(3f, 4f, 0f)), string.Empty);
			currency.AddComponent<DisplayCurrencyCount>().countDisplay = currency.GetComponent<DisplayItemCount>();

			// The store's buttons, in a column between the mode choices and the main menu.
			Transform store = Make("StoreButtons", root, new Vector3(-3.3f, 0f, 0f)).transform;
			StoreButton<Button>(store, "AddCurrencyButton", 3f).AddComponent<AddCurrencyCommand>().currencyCount = 100;

			// All levels: unlocked by enough stars or by the purchase the StarsPurchaseMenu popup offers. The price
			// shows while the item is neither bought nor reached with stars.
			GameObject unlock = StoreButton<ConditionalButton>(store, "UnlockLevelsButton", 2.4f);
			StarOrIAPCondition stars = unlock.AddComponent<StarOrIAPCondition>();
			stars.itemID = IAPItemID.iap_level_all;
			stars.menuPopupName = StarsPurchaseMenuName;
			unlock.AddComponent<UnlockAllLevelsCommand>();
			StorePrice(unlock.transform, "UnlockLevelsPrice", IAPItemID.iap_level_all).AddComponent<ShowElementWithIAPAndStars>().itemID = IAPItemID.iap_level_all;

			// The skip item: bought with currency (else the smallest currency pack with real money) and held until a
			// round's SkipLevel uses it; the price shows while none is held.
			GameObject skip = StoreButton<ConditionalButton>(store, "SkipLevelButton", 1.8f);
			skip.AddComponent<CurrencyOnlyCondition>().itemID = IAPItemID.iap_skip_level;
			StorePrice(skip.transform, "SkipLevelPrice", IAPItemID.iap_skip_level).AddComponent<ShowElementWithIAP>().itemID = IAPItemID.iap_skip_level;

			// The real-money buttons show once the platform store has initialized.
			GameObject coins = StoreButton<ConditionalButton>(store, "BuyCoinsButton", 1.2f);
			coins.AddComponent<IAPCondition>().itemID = IAPItemID.iap_currency_big;
			coins.AddComponent<UseConsumableIAPCommand>().itemID = IAPItemID.iap_currency_big;
			coins.AddComponent<ShowElementWithStoreInitialized>().stateWithStoreInitialized = true;

			GameObject restore = StoreButton<Button>(store, "RestoreButton", 0.6f);
			restore.AddComponent<RestorePurchaseCommand>();
			restore.AddComponent<ShowElementWithStoreInitialized>().stateWithStoreInitialized = true;

			// Hints: added free, used only while one is held, bought as a pack through the CurrencyIAPMenu; the count
			// shows while one is held.
			StoreButton<Button>(store, "AddHintButton", 0f).AddComponent<AddGameItemCommand>().itemID = GameItemID.hint;
			GameObject useHint = StoreButton<ConditionalButton>(store, "UseHintButton", -0.6f);
			useHint.AddComponent<GameItemCondition>().itemID = GameItemID.hint;
			useHint.AddComponent<UseGameItemCommand>().itemID = GameItemID.hint;
			StoreButton<ConditionalButton>(store, "BuyHintsButton", -1.2f).AddComponent<IAPCondition>().itemID = IAPItemID.iap_item_pack;
			GameObject hints = StoreCount(Make("HintCount", store, new Vector3(0f, -1.8f, 0f)), "Hints: {0}");
			DisplayGameItemCount hintCount = hints.AddComponent<DisplayGameItemCount>();
			hintCount.itemID = GameItemID.hint;
			hintCount.itemCountDisplay = hints.GetComponent<DisplayItemCount>();
			hints.AddComponent<ShowElementWithGameItemCount>().itemID = GameItemID.hint;

			// The quality classes, above the main menu's button.
			GameObject qualityButtons = Make("QualityButtons", root, new Vector3(0.9f, 0f, 0f));
			Transform quality = qualityButtons.transform;
			StoreQuality(quality, "QualitySlowButton", 2.6f, DevicePerformanceClass.Slow);
			StoreQuality(quality, "QualityMediumButton", 2f, DevicePerformanceClass.Medium_Fast);
			StoreQuality(quality, "QualityFastButton", 1.4f, DevicePerformanceClass.Fast);
			qualityButtons.AddComponent<SwitchButtonGroup>();

			// Scenery the classes change: a material's shader, the lighting set, the fog distances.
			GameObject scenery = Make("QualityScenery", root, new Vector3(0.5f, -3f, 1f));
			Material material = new Material(Shader.Find("Standard"));
			scenery.AddComponent<MeshRenderer>().sharedMaterial = material;
			ChangeShadersOnTargetPerformance shaders = scenery.AddComponent<ChangeShadersOnTargetPerformance>();
			shaders.shaderQualityChange = new[]
			{
				new ChangeShadersOnTargetPerformance.ShaderQualityCahnge
				{
					baseShader = Shader.Find("Standard"),
					mode = ChangeShadersOnTargetPerformance.StandardShaderMode.Opaque,
					shaderQualityPair = new[]
					{
						new ChangeShadersOnTargetPerformance.ShaderQualityPair { devicePerformance = DevicePerformanceClass.Slow, changeToShader = Shader.Find("Mobile/Diffuse") },
						new ChangeShadersOnTargetPerformance.ShaderQualityPair { devicePerformance = DevicePerformanceClass.Medium_Fast, changeToShader = Shader.Find("Legacy Shaders/Diffuse") },
						new ChangeShadersOnTargetPerformance.ShaderQualityPair { devicePerformance = DevicePerformanceClass.Fast, changeToShader = Shader.Find("Standard") }
					},
					shaderDeviceTypePair = new ChangeShadersOnTargetPerformance.ShaderDeviceTypePair[0]
				}
			};

			GameObject staticLight = Make("StaticLighting", scenery.transform);
			GameObject dynamicLight = Make("DynamicLighting", scenery.transform);
			ChangeLightingOnTargetPerformance lighting = scenery.AddComponent<ChangeLightingOnTargetPerformance>();
			lighting.functionality = PerformanceFunctionality.LIGHTING;
			lighting.perClassParams.Add(new PerClassLighting { devicePerformanceClass = DevicePerformanceClass.Slow, lightingType = LightingType.NONE });
			lighting.perClassParams.Add(new PerClassLighting { devicePerformanceClass = DevicePerformanceClass.Medium_Fast, lightingType = LightingType.STATIC });
			lighting.perClassParams.Add(new PerClassLighting { devicePerformanceClass = DevicePerformanceClass.Fast, lightingType = LightingType.DYNAMIC });
			lighting.lightingObjects.Add(new ChangeLightingOnTargetPerformance.LightingHelperClass { lightingType = LightingType.STATIC, lightingObject = staticLight });
			lighting.lightingObjects.Add(new ChangeLightingOnTargetPerformance.LightingHelperClass { lightingType = LightingType.DYNAMIC, lightingObject = dynamicLight });

			ChangeFogParamsOnTargetPerformance fog = scenery.AddComponent<ChangeFogParamsOnTargetPerformance>();
			fog.cameraClassParameters = new[]
			{
				new ChangeFogParamsOnTargetPerformance.FogClassParameters { devicePerformance = DevicePerformanceClass.Slow, minDistance = 10f, maxDistance = 60f },
				new ChangeFogParamsOnTargetPerformance.FogClassParameters { devicePerformance = DevicePerformanceClass.Medium_Fast, minDistance = 30f, maxDistance = 150f },
				new ChangeFogParamsOnTargetPerformance.FogClassParameters { devicePerformance = DevicePerformanceClass.Fast, minDistance = 50f, maxDistance = 300f }
			};
			fog.cameraDeviceParameters = new ChangeFogParamsOnTargetPerformance.FogDeviceParameters[0];

			// The sound volume: a bar of five segments, stepped by two buttons, kept in the Sound pref.
			GameObject volume = Make("VolumeBar", root, new Vector3(-0.5f, -1.8f, 0f));
			ElementsBar bar = volume.AddComponent<ElementsBar>();
			bar.elements = new GameObject[5];
			for (int i = 0; i < bar.elements.Length; i++)
			{
				bar.elements[i] = Make("Volume" + (i + 1), volume.transform, new Vector3(0.5f * i, 0f, 0f));
				bar.elements[i].AddComponent<exSpriteFont>().text = "#";
			}
			ElementsBarSlider slider = volume.AddComponent<ElementsBarSlider>();
			slider.buttons = new[]
			{
				MenuUIButton<Button>(root, "VolumeUpButton", new Vector3(1.6f, -1.2f, 0f)).GetComponent<Button>(),
				MenuUIButton<Button>(root, "VolumeDownButton", new Vector3(-0.6f, -1.2f, 0f)).GetComponent<Button>()
			};
			foreach (Button b in slider.buttons)
			{
				b.GetComponent<BoxCollider>().size = new Vector3(1.8f, 0.5f, 0.1f);
				b.gameObject.AddComponent<exSpriteFont>().text = b.name.Replace("Button", string.Empty);
				b.gameObject.AddComponent<ButtonSound>().sound = Sound.Button;
			}
			volume.AddComponent<AudioSlider>().pref = PrefNames.Sound;

			SettingsReport report = Make("SettingsReport", root, new Vector3(0.5f, -2.4f, 0f)).AddComponent<SettingsReport>();
			report.material = material;
			report.staticLight = staticLight;
			report.dynamicLight = dynamicLight;
		}

		const string StarsPurchaseMenuName = "StarsPurchaseMenu";

		/// <summary>
		/// The store's popups, in front of the menu (built before the MenuManager, so they wake while open):
		/// StarsPurchaseMenu (opened by UnlockLevelsButton with too few stars: the StarsCount text, StarsBuyButton
		/// buying iap_level_all with currency and unlocking all levels, with its StarsBuyPrice, and StarsBackButton) and
		/// CurrencyIAPMenu (opened by BuyHintsButton: the offered item's CurrencyIAPPrice, CurrencyBuyButton buying it
		/// with currency and going back, and CurrencyBackButton).
		/// </summary>
		static void MenuStoreWindows(Transform menus)
		{
			GameObject starsMenu = MenuUIWindow(menus, StarsPurchaseMenuName, "Unlock all levels");
			starsMenu.transform.localPosition = new Vector3(0f, 0f, -5f);
			starsMenu.AddComponent<StarsPurchaseMenu>();
			GameObject starsCount = Make("StarsCount", starsMenu.transform, new Vector3(0f, 1.2f, 0f));
			starsCount.AddComponent<exSpriteFont>();
			StarsCountDisplay starsCountDisplay = starsCount.AddComponent<StarsCountDisplay>();
			starsCountDisplay.itemID = IAPItemID.iap_level_all;
			starsCountDisplay.label = starsCount.AddComponent<Label>();
			GameObject starsBuy = StoreButton<ConditionalButton>(starsMenu.transform, "StarsBuyButton", 0f);
			starsBuy.AddComponent<CurrencyIAPCondition>().itemID = IAPItemID.iap_level_all;
			starsBuy.AddComponent<UnlockAllLevelsCommand>();
			StorePrice(starsBuy.transform, "StarsBuyPrice", IAPItemID.iap_level_all);
			StoreButton<Button>(starsMenu.transform, "StarsBackButton", -0.8f).AddComponent<MenuBackCommand>();

			GameObject currencyMenu = MenuUIWindow(menus, "CurrencyIAPMenu", "Buy with coins");
			currencyMenu.transform.localPosition = new Vector3(0f, 0f, -5f);
			currencyMenu.AddComponent<CurrencyIAPMenu>();
			GameObject currencyBuy = StoreButton<ConditionalButton>(currencyMenu.transform, "CurrencyBuyButton", 0f);
			currencyBuy.AddComponent<CurrencyIAPCondition>();
			currencyBuy.AddComponent<MenuBackCommand>();
			StorePrice(currencyBuy.transform, "CurrencyIAPPrice", IAPItemID.iap_item_pack);
			StoreButton<Button>(currencyMenu.transform, "CurrencyBackButton", -0.8f).AddComponent<MenuBackCommand>();
		}

		/// <summary>An item's price in currency, right of its button (DisplayIAPCurrencyCost).</summary>
		static GameObject StorePrice(Transform button, string name, IAPItemID itemID)
		{
			GameObject price = Make(name, button, new Vector3(1.8f, 0f, 0f));
			price.AddComponent<exSpriteFont>();
			DisplayIAPCurrencyCost cost = price.AddComponent<DisplayIAPCurrencyCost>();
			cost.label = price.AddComponent<Label>();
			cost.itemID = itemID;
			return price;
		}

		/// <summary>A small tappable button of the store column at height y, labelled with its name.</summary>
		static GameObject StoreButton<T>(Transform parent, string name, float y) where T : Button
		{
			GameObject button = MenuUIButton<T>(parent, name, new Vector3(0f, y, 0f));
			button.GetComponent<BoxCollider>().size = new Vector3(2.6f, 0.5f, 0.1f);
			button.AddComponent<exSpriteFont>().text = name.Replace("Button", string.Empty);
			return button;
		}

		/// <summary>A switch that makes its class the device's performance class (shown ON while it is the class).</summary>
		static void StoreQuality(Transform parent, string name, float y, DevicePerformanceClass performanceClass)
		{
			GameObject button = MenuUIButton<SwitchButton>(parent, name, new Vector3(0f, y, 0f));
			button.GetComponent<BoxCollider>().size = new Vector3(2.4f, 0.5f, 0.1f);
			SwitchButton switchButton = button.GetComponent<SwitchButton>();
			string label = name.Replace("Button", string.Empty);
			switchButton.stateOn = Make(name + "On", button.transform);
			switchButton.stateOn.AddComponent<exSpriteFont>().text = label + ": ON";
			switchButton.stateOff = Make(name + "Off", button.transform);
			switchButton.stateOff.AddComponent<exSpriteFont>().text = label + ": OFF";
			button.AddComponent<QualityChangeButtonCommand>().setPerformanceTo = performanceClass;
		}

		/// <summary>A count text: a label shown through DisplayItemCount (quick count roll).</summary>
		static GameObject StoreCount(GameObject go, string format)
		{
			go.AddComponent<exSpriteFont>();
			Label label = go.AddComponent<Label>();
			DisplayItemCount count = go.AddComponent<DisplayItemCount>();
			count.label = label;
			count.baseAnimationtime = 0.04f;
			count.displayFormat = format;
			return go;
		}
	}

	/// <summary>What the performance class has set in the scene: the class, the material's shader, the lighting on, the fog, the sound volume and the music's.</summary>
	public class SettingsReport : MonoBehaviour
	{
		public Material material;
		public GameObject staticLight;
		public GameObject dynamicLight;

		public string text
		{
			get
			{
				string lighting = dynamicLight.activeSelf ? "DYNAMIC" : staticLight.activeSelf ? "STATIC" : "NONE";
				string performance = DevicePerformance.Instance != null ? DevicePerformance.Instance.PerformanceClass.ToString() : "-";
				string volume = AudioManager.Instance != null && AudioManager.Instance.soundSource != null ? AudioManager.Instance.soundSource.volume.ToString("0.0") : "-";
				string music = AudioManager.Instance != null && AudioManager.Instance.musicSource != null ? AudioManager.Instance.musicSource.volume.ToString("0.0") : "-";
				return "class " + performance + ", shader " + material.shader.name + ", lighting " + lighting + ", fog " + RenderSettings.fogStartDistance + "-" + RenderSettings.fogEndDistance + ", volume " + volume + ", music " + music;
			}
		}
	}
}
