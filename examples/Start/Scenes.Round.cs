// The round's parts of the game scene: the HUD the round reads, the pause and options windows, and the end window.
using IAP;
using ParkingGame;
using ParkingGame.Gameplay;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The HUD built before the GameManager (its bars and texts hear the first level load): the StarBar
		/// (ProgressBar, its star and, under the bar, an end cap that keeps its width), the LevelName text, the
		/// BrakingMeter, the parking place (ParkingPlace, placed by the GameManager) with its outline and arrow
		/// (VehiclePlacement) and the ParkingArrow that points at it (TargetDirection).
		/// </summary>
		static Transform RoundHud(Transform hud)
		{
			GameObject starBar = Make("StarBar", hud, new Vector3(-6f, -0.6f, 0f));
			ProgressBar progress = starBar.AddComponent<ProgressBar>();
			progress.bar = Make("Bar", starBar.transform).transform;
			Make("BarEnd", progress.bar).AddComponent<IgnorParentScale>();
			progress.stars = new[] { Make("Star", starBar.transform).AddComponent<exSpriteAnimation>() };
			Readout.Add(starBar.transform, "StarBarLength", () => progress.bar.localScale.x.ToString("0.00"));

			GameObject levelName = Make("LevelName", hud, new Vector3(6f, 0f, 0f));
			levelName.AddComponent<exSpriteFont>();
			levelName.AddComponent<SetLevelName>().label = levelName.AddComponent<Label>();

			GameObject braking = Make("BrakingMeter", hud, new Vector3(-6f, -1.2f, 0f));
			BrakingMeter meter = braking.AddComponent<BrakingMeter>();
			meter.brakingBar = Make("BrakingBar", braking.transform).AddComponent<exSprite>();

			// The throttle lever: drag it up to drive, down to brake (built after the game camera's DragObserver).
			GameObject lever = Make("ThrottleLever", hud, new Vector3(8f, -3.5f, 0f));
			lever.AddComponent<BoxCollider>().size = new Vector3(1f, 2.4f, 0.1f);
			lever.AddComponent<ObserverCollider>();
			AnalogBarController analog = lever.AddComponent<AnalogBarController>();
			analog.type = AnalogBarController.AnalogBarControllerType.vertical;
			analog.leverTrans = Make("Lever", lever.transform).transform;
			analog.leverTrans_MAX = Make("LeverMax", lever.transform, new Vector3(0f, 1f, 0f)).transform;
			analog.barRedParent = Make("BrakeBar", lever.transform).transform;
			analog.barGreenParent = Make("ThrottleBar", lever.transform).transform;
			Readout.Add(lever.transform, "ThrottleLeverValue", () => analog.value.ToString("0.00"));

			GameObject place = Make("ParkingPlace", null);
			GameObject templates = Make("PlacementTemplates", place.transform);
			templates.SetActive(false);
			GameObject tile = Make("OutlineTile", templates.transform);
			tile.AddComponent<MeshFilter>().sharedMesh = RoundTileMesh();
			tile.AddComponent<MeshRenderer>();
			VehiclePlacement placement = Make("Placement", place.transform).AddComponent<VehiclePlacement>();
			placement.outlineTile = tile;
			placement.pointer = Make("PointerArrow", templates.transform);
			Readout.Add(placement.transform, "ParkingOutline", () =>
			{
				Transform side = placement.transform.Find("VehiclePlacement/CabOutline/CabinLeft");
				Transform arrow = placement.pointerArrow != null ? placement.pointerArrow.transform : null;
				return side == null ? "-" : "cab " + side.localScale.z.ToString("0.0") + " long at " + place.transform.position + ", arrow at " + arrow.position;
			});

			TargetDirection direction = Make("ParkingArrow", hud, new Vector3(0f, 1f, 0f)).AddComponent<TargetDirection>();
			direction.arrow = Make("Arrow", direction.transform);
			direction.target = place.transform;
			direction.cam = GameObject.Find("Follow Camera").GetComponent<UnityEngine.Camera>();
			Readout.Add(direction.transform, "ParkingArrowAngle", () => Mathf.RoundToInt(Mathf.DeltaAngle(0f, direction.arrow.transform.localEulerAngles.z)) + " degrees");
			return place.transform;
		}

		/// <summary>A flat square of side 1 on the ground: the outline tile's model (its size scales the tiles).</summary>
		static Mesh RoundTileMesh()
		{
			Mesh mesh = new Mesh();
			mesh.vertices = new[] { new Vector3(-0.5f, 0f, -0.5f), new Vector3(0.5f, 0f, -0.5f), new Vector3(0.5f, 0f, 0.5f), new Vector3(-0.5f, 0f, 0.5f) };
			mesh.triangles = new[] { 0, 2, 1, 0, 3, 2 };
			return mesh;
		}

		/// <summary>
		/// The pause: PauseButton opens "PauseMenu" (PauseManager pauses the round; going to the background opens
		/// it too), whose ResumeButton closes it and the resume countdown (ResumeCountDown) runs before play goes on.
		/// OptionsButton opens "Options" (GameplayPausingMenu: paused while open, the countdown after) with the
		/// GearboxSwitch (the ManualGearBox pref), BackButton and the wheel sensitivity bar.
		/// </summary>
		static void RoundPause(Transform hud, Transform menus, MessageManager messages)
		{
			FlowButton(hud, "PauseButton", 1.5f, -8f).AddComponent<OpenMenuCommand>().menuName = "PauseMenu";
			FlowButton(hud, "OptionsButton", 0.7f, -8f).AddComponent<OpenMenuCommand>().menuName = "Options";
			messages.number = Make("ResumeCountDown", hud, new Vector3(0f, -1f, 0f)).AddComponent<exSpriteFont>();

			GameObject pause = RoundWindow(menus, "PauseMenu", "Paused");
			FlowButton(pause.transform, "ResumeButton", 0f).AddComponent<MenuBackCommand>();

			GameObject options = RoundWindow(menus, "Options", "Options");
			options.AddComponent<GameplayPausingMenu>();
			FlowButton(options.transform, "BackButton", -1f).AddComponent<MenuBackCommand>();
			GameObject gearbox = Make("GearboxSwitch", options.transform);
			gearbox.AddComponent<BoxCollider>().size = new Vector3(2.4f, 0.8f, 0.1f);
			gearbox.AddComponent<ExtendedObserverCollider>();
			gearbox.AddComponent<SwitchButton>();
			GearboxSwitch(gearbox);
			SensitivityBar(options.transform, -2.2f);
		}

		/// <summary>A window of the game's menus with a title text.</summary>
		static GameObject RoundWindow(Transform menus, string name, string title)
		{
			return MenuUIWindow(menus, name, title, 2f);
		}

		/// <summary>
		/// The end window, opened by GameEndScreen when the round ends: the result's title (Result), the stars
		/// (Stars, a StarDisplay), the time (ResultTime) and points (ResultScore); the coins with the level's reward
		/// (AddCurrencyRewardAtEndOfGame; NoGoldYet shows while the level lacks three stars, DoubleRewardButton
		/// offers a video for the reward again); NextLevelButton (when the next level is open), and while it is locked
		/// SkipButton (opens "SkipLevel"), UnlockNextButton (UnlockNextLevelCommand, for a skip item bought with
		/// coins) and UnlockLevelButton (opens "UnlockLevel" for the next level, which loads once all levels are bought); MenuButton and LeaderboardButton. The "SkipLevel" window (SkipLevel) has SkipIAPButton,
		/// SkipAdButton and SkipBackButton; "UnlockLevel" has UnlockBuyButton (all levels, offered for coins in the game's
		/// "CurrencyIAPMenu", as the menu's) and UnlockBackButton; "VideoAdNotAvailableMenu" and
		/// "VideoAdCanceledMenu" have OK buttons.
		/// </summary>
		static void RoundEnd(Transform menus)
		{
			GameObject end = Make("GameEnd", menus);
			end.AddComponent<MenuWindow>();
			GameEndScreen screen = end.AddComponent<GameEndScreen>();
			GameObject stars = Make("Stars", end.transform, new Vector3(0f, 2f, 0f));
			StarDisplay starDisplay = stars.AddComponent<StarDisplay>();
			starDisplay.titleFont = Make("Result", stars.transform, new Vector3(0f, 0.6f, 0f)).AddComponent<exSpriteFont>();
			starDisplay.starCountFont = Make("StarCount", stars.transform).AddComponent<exSpriteFont>();
			screen.stars = starDisplay;
			screen.time = Make("ResultTime", end.transform, new Vector3(-2f, 1.2f, 0f)).AddComponent<exSpriteFont>();
			screen.score = Make("ResultScore", end.transform, new Vector3(2f, 1.2f, 0f)).AddComponent<exSpriteFont>();

			// The coins and the reward need the store, which lives with the managers that the menu builds.
			if (StoreManager.Instance != null)
			{
				GameObject coins = StoreCount(Make("Currency", end.transform, new Vector3(4f, 2f, 0f)), "Coins: {0}");
				coins.AddComponent<DisplayCurrencyCount>().countDisplay = coins.GetComponent<DisplayItemCount>();
				AddCurrencyRewardAtEndOfGame reward = end.AddComponent<AddCurrencyRewardAtEndOfGame>();
				reward.notEarnedGoldYetObject = Make("NoGoldYet", end.transform, new Vector3(4f, 1.2f, 0f));
				reward.notEarnedGoldYetObject.AddComponent<exSpriteFont>().text = "Three stars give the full reward";
				reward.doubleRewardButton = FlowButton<ConditionalButton>(end.transform, "DoubleRewardButton", 0.4f, 4f);
				WatchVideoAdCondition video = reward.doubleRewardButton.AddComponent<WatchVideoAdCondition>();
				video.videosMenuName = "DoubleRewardVideo";
				reward.doubleRewardButton.SetActive(false);
				reward.notEarnedGoldYetObject.SetActive(false);
				video.videoAdVariant = VideoAdRequest.VideoAdVariant.CURRENCY_REWARD_DOUBLE;
			}
			GameObject next = FlowButton(end.transform, "NextLevelButton", 0f);
			next.AddComponent<LoadNextLevelCommand>();
			next.AddComponent<ShowElementWithNextLevelAvailable>().stateWithNextLevelAvailable = true;
			GameObject skip = FlowButton(end.transform, "SkipButton", 0f, -3f);
			skip.AddComponent<OpenMenuCommand>().menuName = "SkipLevel";
			skip.AddComponent<SkipButtonDisabler>().state = false;
			GameObject unlockNext = FlowButton<ConditionalButton>(end.transform, "UnlockNextButton", -1f, -3f);
			unlockNext.AddComponent<CurrencyOnlyCondition>().itemID = IAPItemID.iap_skip_level;
			unlockNext.AddComponent<UnlockNextLevelCommand>();
			unlockNext.AddComponent<SkipButtonDisabler>().state = false;
			GameObject unlockLevel = FlowButton(end.transform, "UnlockLevelButton", -2f, -3f);
			unlockLevel.AddComponent<OpenUnlockLevelMenu>();
			unlockLevel.AddComponent<SkipButtonDisabler>().state = false;
			FlowButton(end.transform, "MenuButton", -1f).AddComponent<LoadLevelCommand>().levelName = UnitySceneManager.MenuSceneName;
			FlowButton(end.transform, "LeaderboardButton", -2f).AddComponent<OpenCurrentLeaderbordsCommand>();

			GameObject skipWindow = RoundWindow(menus, "SkipLevel", "Skip this level");
			SkipLevel skipLevel = skipWindow.AddComponent<SkipLevel>();
			skipLevel.skipLevelIAP = FlowButton(skipWindow.transform, "SkipIAPButton", 1f).GetComponent<Button>();
			skipLevel.skipLevelWithAd = FlowButton(skipWindow.transform, "SkipAdButton", 0f).GetComponent<Button>();
			FlowButton(skipWindow.transform, "SkipBackButton", -1f).AddComponent<MenuBackCommand>();

			GameObject unlockWindow = RoundWindow(menus, "UnlockLevel", "Unlock the next level");
			menus.gameObject.AddComponent<UnlockLevel>();
			// All levels for coins, offered in the currency menu as in the menu's popup; they need the store too.
			if (StoreManager.Instance != null)
			{
				GameObject unlockBuy = FlowButton<ConditionalButton>(unlockWindow.transform, "UnlockBuyButton", 0f);
				unlockBuy.AddComponent<IAPCondition>().itemID = IAPItemID.iap_level_all;
				unlockBuy.AddComponent<UnlockAllLevelsCommand>();
				GameObject currencyMenu = RoundWindow(menus, "CurrencyIAPMenu", "Buy with coins");
				currencyMenu.AddComponent<CurrencyIAPMenu>();
				GameObject currencyBuy = FlowButton<ConditionalButton>(currencyMenu.transform, "CurrencyBuyButton", 0f);
				currencyBuy.AddComponent<CurrencyIAPCondition>();
				currencyBuy.AddComponent<MenuBackCommand>();
				StorePrice(currencyBuy.transform, "CurrencyIAPPrice", IAPItemID.iap_item_pack);
				FlowButton(currencyMenu.transform, "CurrencyBackButton", -1f).AddComponent<MenuBackCommand>();
			}
			FlowButton(unlockWindow.transform, "UnlockBackButton", -1f).AddComponent<MenuBackCommand>();
			FlowButton(RoundWindow(menus, "VideoAdNotAvailableMenu", "No video available").transform, "VideoAdOkButton", -1f).AddComponent<MenuBackCommand>();
			FlowButton(RoundWindow(menus, "VideoAdCanceledMenu", "Video canceled").transform, "VideoCanceledOkButton", -1f).AddComponent<MenuBackCommand>();
		}
	}
}
