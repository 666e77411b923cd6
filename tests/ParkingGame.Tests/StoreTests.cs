using IAP;
using Performance;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	public class StoreTests : HostTest
	{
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
			store.SetCurrencyCount(600);
			store.TryCurrencyPurchase(IAPItemID.iap_level_all);
			Assert.Equal(100, store.CurrencyCount);
			Assert.True(store.ItemOrDependenciesPurchaseCheck(IAPItemID.iap_skip_level));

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
			store.UseGameItem(GameItemID.time_bonus);
			store.UseGameItem(GameItemID.time_bonus);
			Assert.Equal(0, store.GetGameItemCount(GameItemID.time_bonus));
		}

		[Fact]
		public void TheChosenPerformanceClassDrivesSlowerEqualChecksAndPersists()
		{
			GameObject go = new GameObject("Device Performance");
			go.AddComponent<DevicePerformance>();
			Host.RunFrames(1);
			Assert.True(DevicePerformance.Instance.IsInitialized);
			int changed = 0;
			DevicePerformance.Instance.PerformanceClassChanged += () => changed++;

			DevicePerformance.Instance.SetPerformanceClass(DevicePerformanceClass.Slow);

			Assert.Equal(1, changed);
			Assert.True(DevicePerformance.Instance.ClassSlowerEqual(DevicePerformanceClass.Medium_Slow));
			DisabledFunctionalityParams local = new DisabledFunctionalityParams() { classParams = new[] { new DisabledClassParam(DevicePerformanceClass.NONE) } };
			Assert.False(DevicePerformance.Instance.ClassSlowerEqual(local, DevicePerformanceClass.Fast));
			Assert.Equal(PlayerPrefs.GetInt("DevicePerformanceClass"), (int)DevicePerformanceClass.Slow);
		}
	}
}
