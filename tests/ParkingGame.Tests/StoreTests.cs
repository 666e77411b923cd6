/*
 * Tests for the store and device-performance singletons, driven first directly through their
 * methods and events and then through taps on the menu scene. Each store test creates a fresh
 * StoreManager and reads it back through StoreManager.Instance. Its fail and success events report
 * the item key as a string. Persistence is checked by destroying or resetting the host and
 * building the store or menu again on the same saved data, then asserting that balances, purchases
 * and settings come back unchanged.
 */
using IAP;
using Performance;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	public class StoreTests : HostTest
	{
		/// <summary>
		/// Runs one frame after adding the component so its start-up has run before
		/// StoreManager.Instance is read; reading Instance earlier could return a missing or stale
		/// store.
		/// </summary>
		static StoreManager MakeStore()
		{
			GameObject go = new GameObject("Store Manager");
			go.AddComponent<StoreManager>();
			Host.RunFrames(1);
			return StoreManager.Instance;
		}

		[Fact]
		public void AnUnpaidRealMoneyPurchaseFailsAndGrantsNothing()
		{
			StoreManager store = MakeStore();
			// Both handlers only record the key they receive, so a null afterwards means that
			// event was never raised.
			string failed = null, succeeded = null;
			store.InAppPurchuaseFail += k => failed = k;
			store.InAppPurchuaseSuccess += k => succeeded = k;

			store.TryPurchuase(IAPItemID.iap_level_all);

			Assert.Equal("iap_level_all", failed);
			Assert.Null(succeeded);
			Assert.False(store.ItemPurchuaseCheck(IAPItemID.iap_level_all));
		}

		[Fact]
		public void ACurrencyPurchaseSpendsCurrencyAndPersists()
		{
			StoreManager store = MakeStore();
			// Worked numbers: 600 minus the asserted 100 left means iap_level_all costs 500 in
			// currency. Owning it also satisfies the iap_skip_level check through
			// ItemOrDependenciesPurchaseCheck.
			store.SetCurrencyCount(600);
			store.TryCurrencyPurchase(IAPItemID.iap_level_all);
			Assert.Equal(100, store.CurrencyCount);
			Assert.True(store.ItemOrDependenciesPurchaseCheck(IAPItemID.iap_skip_level));

			// The store is destroyed and one frame run before building another, so the second
			// Instance is a new object that must reload the balance and purchase from saved data.
			Object.Destroy(store.gameObject);
			Host.RunFrames(1);
			StoreManager again = MakeStore();
			Assert.Equal(100, again.CurrencyCount);
			Assert.True(again.ItemPurchuaseCheck(IAPItemID.iap_level_all));
		}

		[Fact]
		public void AnUnaffordableCurrencyPurchaseIsRefused()
		{
			StoreManager store = MakeStore();
			store.SetCurrencyCount(10);
			string failed = null;
			store.InAppPurchuaseFail += k => failed = k;

			// With only 10 the purchase is refused, the balance stays untouched and the fail event
			// carries the wanted item. The store then names iap_currency_small as the smallest
			// pack that would make the item affordable.
			store.TryCurrencyPurchase(IAPItemID.iap_skip_level);

			Assert.Equal("iap_skip_level", failed);
			Assert.Equal(10, store.CurrencyCount);
			Assert.Equal(IAPItemID.iap_currency_small, store.GetLowestCurrencyPackAllowingToBuyItem(IAPItemID.iap_skip_level));
		}

		[Fact]
		public void GameItemsAreAddedAndUsedUpToWhatIsHeld()
		{
			StoreManager store = MakeStore();
			store.SetCurrencyCount(80);
			store.TryCurrencyPurchase(IAPItemID.iap_item_pack);
			Assert.Equal(3, store.GetGameItemCount(GameItemID.hint));
			// Four uses against three held hints leave the count at 0, not -1: use stops once
			// nothing is held.
			for (int i = 0; i < 4; i++) store.UseGameItem(GameItemID.hint);
			Assert.Equal(0, store.GetGameItemCount(GameItemID.hint));
		}

		[Fact]
		public void TheChosenPerformanceClassDrivesSlowerEqualChecksAndPersists()
		{
			GameObject go = new GameObject("Device Performance");
			go.AddComponent<DevicePerformance>();
			Host.RunFrames(1);
			Assert.True(DevicePerformance.Instance.IsInitialized);
			int changed = 0;
			// Counts change notifications so the test can show that one SetPerformanceClass call
			// raises exactly one event.
			DevicePerformance.Instance.PerformanceClassChanged += () => changed++;

			DevicePerformance.Instance.SetPerformanceClass(DevicePerformanceClass.Slow);

			Assert.Equal(1, changed);
			Assert.True(DevicePerformance.Instance.ClassSlowerEqual(DevicePerformanceClass.Medium_Slow));
			// These local params hold a single NONE class, and against them the check for Fast
			// answers false even though the device class is Slow.
			DisabledFunctionalityParams local = new DisabledFunctionalityParams() { classParams = new[] { new DisabledClassParam(DevicePerformanceClass.NONE) } };
			Assert.False(DevicePerformance.Instance.ClassSlowerEqual(local, DevicePerformanceClass.Fast));
			Assert.Equal(PlayerPrefs.GetInt("DevicePerformanceClass"), (int)DevicePerformanceClass.Slow);
		}

		/// <summary>Starts the menu scene as the start does (the application's data ready first, as after the game's splash).</summary>
		internal static void StartMenu()
		{
			ApplicationInitialization.Initialize();
			Start.Scenes.Register();
			Host.LoadScene(ParkingGame.Gameplay.UnitySceneManager.MenuSceneName);
			Host.RunFrames(3);
		}

		/// <summary>Ends the run and starts the menu again on the same saved data.</summary>
		static void RestartMenu()
		{
			// Host.Reset would otherwise lose the persistent data path, so it is saved before the
			// reset and put back afterwards, letting the restarted menu read the first run's
			// saves.
			string data = Application.persistentDataPath;
			Host.Reset();
			Application.persistentDataPath = data;
			StartMenu();
		}

		internal static string TextOf(string name)
		{
			// Five frames pass before the label is read, so text changed in response to the last
			// tap has been applied.
			Host.RunFrames(5);
			return GameObject.Find(name).GetComponent<exSpriteFont>().text;
		}

		[Fact]
		public void TheMenusAddCurrencyButtonRaisesTheShownBalance()
		{
			StartMenu();
			Assert.Equal("0", TextOf("Currency"));
			Tap("AddCurrencyButton");
			Assert.Equal("100", TextOf("Currency"));
		}

		[Fact]
		public void TheStarsPopupsLevelPurchaseIsRefusedUntilAffordableThenSpendsUnlocksAndStaysAcrossARestart()
		{
			StartMenu();
			Tap("UnlockLevelsButton");
			Tap("StarsBuyButton");
			Assert.False(StoreManager.Instance.ItemPurchuaseCheck(IAPItemID.iap_level_all));
			// From the balance of 0, six taps at 100 each give 600. The 500 price then leaves the
			// 100 asserted below, and level3's OPEN marker shows the unlock.
			for (int i = 0; i < 6; i++) Tap("AddCurrencyButton");
			Tap("StarsBuyButton");
			Assert.Equal("100", TextOf("Currency"));
			Assert.True(GameObject.Find("level3").transform.Find("OPEN").gameObject.activeSelf);

			RestartMenu();
			Assert.True(StoreManager.Instance.ItemPurchuaseCheck(IAPItemID.iap_level_all));
			Assert.Equal("100", TextOf("Currency"));
		}

		[Fact]
		public void TheMenusUnaffordableSkipIsRefusedWhenTheCurrencyPackGoesUnpaid()
		{
			StartMenu();
			string failed = null;
			StoreManager.Instance.InAppPurchuaseFail += k => failed = k;
			// With 0 currency the skip is unaffordable, so the menu tries the real-money pack
			// iap_currency_small instead. That purchase fails unpaid, and the skip stays unowned.
			Tap("SkipLevelButton");
			Assert.Equal("iap_currency_small", failed);
			Assert.False(StoreManager.Instance.ItemPurchuaseCheck(IAPItemID.iap_skip_level));
			Assert.Equal("0", TextOf("Currency"));
		}

		[Fact]
		public void TheMenusRealMoneyCoinsFailUnpaidAndRestoreFindsNothing()
		{
			StartMenu();
			string failed = null;
			StoreManager.Instance.InAppPurchuaseFail += k => failed = k;
			Tap("BuyCoinsButton");
			Assert.Equal("iap_currency_big", failed);
			Tap("RestoreButton");
			Assert.False(StoreManager.Instance.ItemPurchuaseCheck(IAPItemID.iap_currency_big));
			Assert.False(StoreManager.Instance.ItemPurchuaseCheck(IAPItemID.iap_level_all));
			Assert.Equal("0", TextOf("Currency"));
		}

		[Fact]
		public void TheMenusHintIsUsedOnlyWhileHeldAndItsCountShowsWhileHeld()
		{
			StartMenu();
			// A use with no hints held changes nothing and leaves no HintCount label. After two
			// adds and one use, one hint remains and the label appears.
			Tap("UseHintButton");
			Assert.Null(GameObject.Find("HintCount"));
			Tap("AddHintButton");
			Tap("AddHintButton");
			Tap("UseHintButton");
			Assert.Equal(1, StoreManager.Instance.GetGameItemCount(GameItemID.hint));
			Assert.Equal("Hints: 1", TextOf("HintCount"));
		}

		[Fact]
		public void TheMenusQualityButtonSetsTheClassAndItsShaderLightingAndFog()
		{
			StartMenu();
			Tap("QualitySlowButton");
			// Thirty frames give the class change time to reach the settings report and the switch
			// buttons.
			Host.RunFrames(30);
			Assert.Equal(DevicePerformanceClass.Slow, DevicePerformance.Instance.PerformanceClass);
			string report = GameObject.Find("SettingsReport").GetComponent<Start.SettingsReport>().text;
			Assert.Contains("shader Mobile/Diffuse, lighting NONE, fog 10-60", report);
			Assert.False(GameObject.Find("QualityFastButton").GetComponent<SwitchButton>().State);
		}

		[Fact]
		public void TheMenusVolumeSliderValuePersistsAcrossARestart()
		{
			StartMenu();
			Tap("VolumeUpButton");
			Assert.Equal(3, GameObject.Find("VolumeBar").GetComponent<ElementsBar>().ValueInt);

			RestartMenu();
			Assert.Equal(3, GameObject.Find("VolumeBar").GetComponent<ElementsBar>().ValueInt);
			// The bar value of 3 is asserted to give a sound volume of 0.6, both before and after
			// the restart.
			Assert.Equal(0.6f, AudioManager.Instance.soundSource.volume, 3);
		}
	}
}
