/*
 * Checks the menu store: unlocking all levels with stars or by buying them, coin prices, the held
 * skip item and the hint pack, using taps on named objects and the StoreManager singleton.
 */
using System.Collections.Generic;
using IAP;
using ParkingGame.Scoring;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The menu store's stars route, prices, the skip item and the hint pack.</summary>
	public class StoreItemsTests : HostTest
	{
		/// <summary>Saves the first level of the career on the difficulty with three stars, as a round's end does.</summary>
		static void SaveThreeStars(GameDifficulty difficulty)
		{
			// Loads the career scores for the difficulty, gives level one three stars and saves
			// them back.
			List<LevelScoreData> scores = LevelScoreDataManager.Instance.LoadModeScores(GameMode.Career, difficulty, VehicleType.Car);
			scores[0].StarCount = 3;
			LevelScoreDataManager.Instance.SaveModeScores(GameMode.Career, difficulty, VehicleType.Car, scores);
		}

		static bool Shown(string name)
		{
			return GameObject.Find(name) != null;
		}

		[Fact]
		public void TooFewStarsOpenThePopupWithTheCountAndEnoughUnlockAllLevels()
		{
			StoreTests.StartMenu();
			List<IAPItemID> unlocked = new List<IAPItemID>();
			StoreManager.Instance.ItemUnlockedWithStars += unlocked.Add;
			SaveThreeStars(GameDifficulty.Normal);

			Tap("UnlockLevelsButton");
			// Three stars on Normal alone show as 3 of the 6 needed; the levels stay locked and
			// the price still shows.
			Assert.Equal("You have collected 3/6 stars so far.", StoreTests.TextOf("StarsCount"));
			Assert.True(GameObject.Find("level3").transform.Find("LOCKED").gameObject.activeSelf);
			Assert.True(Shown("UnlockLevelsPrice"));
			Tap("StarsBackButton");

			SaveThreeStars(GameDifficulty.Kids);
			// Three more stars on Kids reach 6, which raises ItemUnlockedWithStars once with
			// iap_level_all, hides the price and opens the levels.
			Assert.Equal(new[] { IAPItemID.iap_level_all }, unlocked);
			Assert.False(Shown("UnlockLevelsPrice"));
			Tap("UnlockLevelsButton");
			Assert.True(GameObject.Find("level3").transform.Find("OPEN").gameObject.activeSelf);
			Assert.False(Shown("StarsCount"));
		}

		[Fact]
		public void TheSkipItemIsBoughtWithCoinsAtItsPriceAndHeldForItsUser()
		{
			StoreTests.StartMenu();
			Assert.Equal("500", StoreTests.TextOf("UnlockLevelsPrice"));
			Assert.Equal("50", StoreTests.TextOf("SkipLevelPrice"));
			Tap("AddCurrencyButton");
			Tap("SkipLevelButton");
			Tap("SkipLevelButton");
			// AddCurrencyButton gives 100 coins (the hint test leaves 100 - 80 = 20), so 50 left
			// means only one skip was charged; the price is hidden while the item is held.
			Assert.Equal("50", StoreTests.TextOf("Currency"));
			Assert.False(Shown("SkipLevelPrice"));

			// The round's SkipLevel asks the store for the skip: the held one answers at once, and its use ends it.
			string succeeded = null;
			StoreManager.Instance.InAppPurchuaseSuccess += k => succeeded = k;
			StoreManager.Instance.TryPurchuase(IAPItemID.iap_skip_level);
			Assert.Equal("iap_skip_level", succeeded);
			StoreManager.Instance.UseConsumableItem(IAPItemID.iap_skip_level);
			// Using the consumable ends the purchase, so it is no longer held.
			Assert.False(StoreManager.Instance.ItemPurchuaseCheck(IAPItemID.iap_skip_level));
		}

		[Fact]
		public void TheHintPackIsOfferedInTheCurrencyMenuAtItsPriceAndBoughtOnlyWhenAffordable()
		{
			StoreTests.StartMenu();
			Tap("BuyHintsButton");
			Assert.Equal("80", StoreTests.TextOf("CurrencyIAPPrice"));
			Tap("CurrencyBuyButton");
			Assert.True(Shown("CurrencyBuyButton"));
			// Without coins the buy is refused: the button stays and no hints are added.
			Assert.Equal(0, StoreManager.Instance.GetGameItemCount(GameItemID.hint));
			Tap("CurrencyBackButton");

			Tap("AddCurrencyButton");
			Tap("BuyHintsButton");
			Tap("CurrencyBuyButton");
			// With 100 coins the pack costs 80 and gives 3 hints.
			Assert.Equal("Hints: 3", StoreTests.TextOf("HintCount"));
			Assert.Equal("20", StoreTests.TextOf("Currency"));
			Assert.False(Shown("CurrencyBuyButton"));
		}

		[Fact]
		public void AfterTheUnlockPopupClosesOnlyTheAllLevelsItemOpensTheLevels()
		{
			StoreTests.StartMenu();
			Tap("level2");
			Host.RunFrames(20);
			Tap("UnlockCloseButton");
			Host.RunFrames(20);
			Tap("AddCurrencyButton");
			Tap("SkipLevelButton");
			Host.RunFrames(20);
			// Buying the skip item after the unlock popup closes does not open level2.
			Assert.True(GameObject.Find("level2").transform.Find("LOCKED").gameObject.activeSelf);
		}
	}
}
