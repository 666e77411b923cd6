using System;
using System.Collections.Generic;
using ParkingGame.GameConfiguration;
using ParkingGame.Scoring;
using UnityEngine;

namespace IAP
{
	/// <summary>
	/// The game's store: currency, game items, items bought with currency or stars, and real-money
	/// purchases through the platform store bridge (WSAStoreConnector). Currency and game items are
	/// kept in ShopData through StoreDataManager; owned store items in PlayerPrefs. The catalog is
	/// read from Resources/IAP/StoreItems. The stars collected in every mode and difficulty unlock the items
	/// that require that many stars.
	/// </summary>
	public class StoreManager : MonoBehaviour
	{
		/// <summary>
		/// One catalog line.
		/// </summary>
		class StoreItem
		{
			public int currencyCost = -1;
			public int currencyReward;
			public int requiredStars = -1;
			public bool consumable;
			public List<IAPItemID> includes = new List<IAPItemID>();
			public List<IAPGameItemPackData> gameItems = new List<IAPGameItemPackData>();
		}

		const string catalogPath = "IAP/StoreItems";
		const string ownedPrefix = "IAP_OWNED_";

		public static StoreManager Instance { get; private set; }

		public event Action<string> InAppPurchuaseSuccess;
		public event Action<string> InAppPurchuaseFail;
		public event Action<string> InAppPurchuaseStarted;
		public event Action<string> InAppPurchuaseStoreKitStarted;
		public event Action CurrencyEarningSuccess;
		public event Action CurrencyEarningFail;
		public event Action StoreInitialized;
		public event Action<int> CurrencyCountChanged;
		public event Action<GameItemID> GameItemPurchased;
		public event Action<GameItemID> GameItemUsed;
		public event Action<IAPItemID> ItemUnlockedWithStars;

		ShopData shopData;
		IOfferWallProvider offerWall;
		Dictionary<IAPItemID, StoreItem> catalog = new Dictionary<IAPItemID, StoreItem>();

		public bool IsInitialized { get; private set; }

		public int CurrencyCount
		{
			get { return shopData.CurrencyCount; }
		}

		void Awake()
		{
			Instance = this;
			shopData = StoreDataManager.LoadStoreData();
			LoadCatalog();
			LevelScoreDataManager.Instance.ScoreReloadHandler += CountStars;
			CountStars();
			PMRewardForCode.GetRewardSuccessEvent += HandleCodeReward;
		}

		void Start()
		{
			WSAStoreConnector.initializeIAPSuccess = HandleStoreInitialized;
			WSAStoreConnector.initializeIAPFailed = HandleStoreInitializeFailed;
			WSAStoreConnector.buyIAPSucess = HandleBuySuccess;
			WSAStoreConnector.buyIAPFailed = HandleBuyFailed;
			WSAStoreConnector.restoreIAPSuccess = HandleRestoreSuccess;
			WSAStoreConnector.restoreIAPFailed = HandleRestoreFailed;
			WSAStoreConnector.InitInapps();
		}

		void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
			LevelScoreDataManager.Instance.ScoreReloadHandler -= CountStars;
			PMRewardForCode.GetRewardSuccessEvent -= HandleCodeReward;
			if (offerWall != null)
			{
				offerWall.EndOfOfferWallEvent -= offerWall.GetOfferWallPoints;
				offerWall.GetOfferWallPointsEvent -= HandleOfferWallPoints;
			}
		}

		void LoadCatalog()
		{
			TextAsset asset = Resources.Load(catalogPath) as TextAsset;
			if (asset == null)
			{
				Debug.LogError("Store catalog not found: " + catalogPath);
				return;
			}

			foreach (string rawLine in asset.text.Split('\n'))
			{
				string line = rawLine.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}

				string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				StoreItem item = new StoreItem();
				for (int i = 1; i < parts.Length; i++)
				{
					string[] pair = parts[i].Split('=');
					switch (pair[0])
					{
						case "cost": item.currencyCost = int.Parse(pair[1]); break;
						case "currency": item.currencyReward = int.Parse(pair[1]); break;
						case "stars": item.requiredStars = int.Parse(pair[1]); break;
						case "consumable": item.consumable = bool.Parse(pair[1]); break;
						case "includes":
							foreach (string included in pair[1].Split(','))
							{
								item.includes.Add((IAPItemID)Enum.Parse(typeof(IAPItemID), included));
							}
							break;
						case "items":
							foreach (string pack in pair[1].Split(','))
							{
								string[] idCount = pack.Split(':');
								item.gameItems.Add(new IAPGameItemPackData() { itemID = (GameItemID)Enum.Parse(typeof(GameItemID), idCount[0]), count = int.Parse(idCount[1]) });
							}
							break;
					}
				}
				catalog[(IAPItemID)Enum.Parse(typeof(IAPItemID), parts[0])] = item;
			}
		}

		StoreItem GetItem(IAPItemID itemID)
		{
			StoreItem item;
			catalog.TryGetValue(itemID, out item);
			return item;
		}

		#region Currency and game items

		public void SetCurrencyCount(int count)
		{
			shopData.CurrencyCount = count;
			StoreDataManager.SaveStoreData(shopData);

			if (CurrencyCountChanged != null)
			{
				CurrencyCountChanged(count);
			}
		}

		public int GetGameItemCount(GameItemID itemID)
		{
			return shopData.GetItemCount(itemID);
		}

		public void AddGameItems(GameItemID itemID, int count)
		{
			shopData.AddItems(itemID, count);
			StoreDataManager.SaveStoreData(shopData);

			if (GameItemPurchased != null)
			{
				GameItemPurchased(itemID);
			}
		}

		/// <summary>
		/// Uses one item; nothing happens when none is held.
		/// </summary>
		public void UseGameItem(GameItemID itemID)
		{
			if (shopData.ConsumeItems(itemID, 1))
			{
				StoreDataManager.SaveStoreData(shopData);

				if (GameItemUsed != null)
				{
					GameItemUsed(itemID);
				}
			}
		}

		/// <summary>
		/// A reward for a code, as its type names it: coins go to the currency, a game item's name to that item.
		/// </summary>
		void HandleCodeReward(string rewardType, int count)
		{
			GameItemID itemID;
			if (rewardType == "coins")
			{
				SetCurrencyCount(CurrencyCount + count);
			}
			else if (Enum.TryParse(rewardType, out itemID))
			{
				AddGameItems(itemID, count);
			}
			else
			{
				Debug.Log("Store: no store item for the reward " + rewardType);
			}
		}

		#endregion

		#region Item checks

		int GetOwnedCount(IAPItemID itemID)
		{
			return PlayerPrefs.GetInt(ownedPrefix + itemID, 0);
		}

		void SetOwnedCount(IAPItemID itemID, int count)
		{
			PlayerPrefs.SetInt(ownedPrefix + itemID, count);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// True when the item itself is owned (a consumable: at least one held).
		/// </summary>
		public bool ItemPurchuaseCheck(IAPItemID itemID)
		{
			return GetOwnedCount(itemID) > 0;
		}

		public bool ItemOrDependenciesPurchaseCheck(IAPItemID itemID)
		{
			if (ItemPurchuaseCheck(itemID))
			{
				return true;
			}

			foreach (IAPItemID other in catalog.Keys)
			{
				if (ItemDependencyCheck(itemID, other) && ItemPurchuaseCheck(other))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// xmlControlled items are checked the same way: ownership is only ever what was bought.
		/// </summary>
		public bool ItemOrDependenciesPurchaseCheck(IAPItemID itemID, bool xmlControlled)
		{
			return ItemOrDependenciesPurchaseCheck(itemID);
		}

		/// <summary>
		/// True when buying purchaseID also unlocks itemID.
		/// </summary>
		public bool ItemDependencyCheck(IAPItemID itemID, IAPItemID purchaseID)
		{
			StoreItem purchase = GetItem(purchaseID);
			return purchase != null && purchase.includes.Contains(itemID);
		}

		public bool CanPurchaseWithCurrency(IAPItemID itemID)
		{
			return GetItemCurrencyCost(itemID) > 0;
		}

		public bool CanAffordCurrencyPurchase(IAPItemID itemID)
		{
			return CanPurchaseWithCurrency(itemID) && CurrencyCount >= GetItemCurrencyCost(itemID);
		}

		/// <summary>
		/// The item's price in currency, or -1 when it cannot be bought with currency.
		/// </summary>
		public int GetItemCurrencyCost(IAPItemID itemID)
		{
			StoreItem item = GetItem(itemID);
			return item != null ? item.currencyCost : -1;
		}

		/// <summary>
		/// The smallest currency pack after which the item is affordable, else the biggest pack.
		/// </summary>
		public IAPItemID GetLowestCurrencyPackAllowingToBuyItem(IAPItemID itemID)
		{
			int cost = GetItemCurrencyCost(itemID);
			IAPItemID best = itemID;
			int bestReward = -1;
			IAPItemID biggest = itemID;
			int biggestReward = -1;

			foreach (KeyValuePair<IAPItemID, StoreItem> pair in catalog)
			{
				int reward = pair.Value.currencyReward;
				if (reward <= 0)
				{
					continue;
				}
				if (reward > biggestReward)
				{
					biggest = pair.Key;
					biggestReward = reward;
				}
				if (CurrencyCount + reward >= cost && (bestReward < 0 || reward < bestReward))
				{
					best = pair.Key;
					bestReward = reward;
				}
			}

			return bestReward > 0 ? best : biggest;
		}

		#endregion

		#region Stars

		/// <summary>
		/// Stars that unlock the item, or -1 when stars cannot unlock it.
		/// </summary>
		public int GetRequiredStarCount(IAPItemID itemID)
		{
			StoreItem item = GetItem(itemID);
			return item != null ? item.requiredStars : -1;
		}

		public int GetCurencyStarCount()
		{
			return PlayerPrefs.GetInt(PrefNamesInt.StarCount.ToString(), 0);
		}

		/// <summary>
		/// Keeps the stars of every saved level score in the StarCount pref; each item whose required stars the
		/// count reaches for the first time is unlocked (owned) and ItemUnlockedWithStars is raised.
		/// </summary>
		void CountStars()
		{
			int before = GetCurencyStarCount();
			int count = 0;
			foreach (GameMode gameMode in GameConfigDataManager.Instance.Config.ModeConfigs.Keys)
			{
				foreach (GameDifficulty gameDifficulty in Enum.GetValues(typeof(GameDifficulty)))
				{
					foreach (LevelScoreData score in LevelScoreDataManager.Instance.LoadModeScores(gameMode, gameDifficulty, VehicleType.Car))
					{
						count += score.StarCount;
					}
				}
			}
			PlayerPrefs.SetInt(PrefNamesInt.StarCount.ToString(), count);
			PlayerPrefs.Save();

			foreach (KeyValuePair<IAPItemID, StoreItem> pair in catalog)
			{
				int required = pair.Value.requiredStars;
				if (required >= 0 && before < required && count >= required)
				{
					SetOwnedCount(pair.Key, 1);
					if (ItemUnlockedWithStars != null)
					{
						ItemUnlockedWithStars(pair.Key);
					}
				}
			}
		}

		#endregion

		#region Purchases

		/// <summary>
		/// Gives what the item holds: currency, game items, or the item itself.
		/// </summary>
		void Grant(IAPItemID itemID)
		{
			StoreItem item = GetItem(itemID);
			shopData.IncreaseItemPurchaseCountHistory(itemID.ToString());

			if (item != null && item.currencyReward > 0)
			{
				SetCurrencyCount(CurrencyCount + item.currencyReward);
			}
			else if (item != null && item.gameItems.Count > 0)
			{
				foreach (IAPGameItemPackData pack in item.gameItems)
				{
					AddGameItems(pack.itemID, pack.count);
				}
			}
			else
			{
				SetOwnedCount(itemID, (item != null && item.consumable) ? GetOwnedCount(itemID) + 1 : 1);
			}

			StoreDataManager.SaveStoreData(shopData);
		}

		/// <summary>
		/// Pays the item's price in currency and gives it; an unaffordable item fails.
		/// </summary>
		public void TryCurrencyPurchase(IAPItemID itemID)
		{
			if (!CanAffordCurrencyPurchase(itemID))
			{
				Debug.Log("Store: " + itemID + " costs " + GetItemCurrencyCost(itemID) + ", you have " + CurrencyCount);
				RaisePurchaseFail(itemID.ToString());
				return;
			}

			SetCurrencyCount(CurrencyCount - GetItemCurrencyCost(itemID));
			Grant(itemID);
			RaisePurchaseSuccess(itemID.ToString());
		}

		public void TryPurchuase(IAPItemID itemID)
		{
			TryPurchuase(itemID, false);
		}

		/// <summary>
		/// Starts a real-money purchase through the store bridge; the bridge answers with success
		/// or failure. An owned item (a held consumable too, which its user then uses up) answers success at once.
		/// </summary>
		public void TryPurchuase(IAPItemID itemID, bool informIfAlreadyPurchuased)
		{
			if (ItemPurchuaseCheck(itemID))
			{
				if (informIfAlreadyPurchuased)
				{
					Debug.Log("Store: " + itemID + " is already purchased");
				}
				RaisePurchaseSuccess(itemID.ToString());
				return;
			}

			if (InAppPurchuaseStarted != null)
			{
				InAppPurchuaseStarted(itemID.ToString());
			}
			WSAStoreConnector.BuyIAP(itemID.ToString());
		}

		/// <summary>
		/// Uses one held consumable; nothing happens when none is held.
		/// </summary>
		public void UseConsumableItem(IAPItemID itemID)
		{
			int owned = GetOwnedCount(itemID);
			if (owned > 0)
			{
				SetOwnedCount(itemID, owned - 1);
			}
		}

		/// <summary>
		/// Asks the store bridge for earlier purchases; each one it returns is given again.
		/// </summary>
		public void Restore()
		{
			WSAStoreConnector.RestoreIAPs();
		}

		/// <summary>
		/// Currency is earned through the offer wall; without one, earning fails.
		/// </summary>
		public void TryEarnCurrency()
		{
			if (IsOfferWallAvailable())
			{
				OpenOfferWall(string.Empty);
			}
			else if (CurrencyEarningFail != null)
			{
				CurrencyEarningFail();
			}
		}

		/// <summary>
		/// An offer wall is there when the platform started an offer wall provider.
		/// </summary>
		public bool IsOfferWallAvailable()
		{
			return PlatformPluginManager.GetProviders<IOfferWallProvider>().Count > 0;
		}

		public void OpenOfferWall(string variant)
		{
			foreach (IOfferWallProvider provider in PlatformPluginManager.GetProviders<IOfferWallProvider>())
			{
				FollowOfferWall(provider);
				provider.ShowOfferWall();
				return;
			}
			Debug.Log("Store: no offer wall available (" + variant + ")");
		}

		/// <summary>
		/// The wall's end asks it for the points earned there; its events are followed from the first opening.
		/// </summary>
		void FollowOfferWall(IOfferWallProvider provider)
		{
			if (provider != offerWall)
			{
				offerWall = provider;
				provider.EndOfOfferWallEvent += provider.GetOfferWallPoints;
				provider.GetOfferWallPointsEvent += HandleOfferWallPoints;
			}
		}

		/// <summary>
		/// Points earned on the wall go to the currency; a wall that ends with none leaves the currency unearned.
		/// </summary>
		void HandleOfferWallPoints(int points, string providerTag)
		{
			if (points > 0)
			{
				SetCurrencyCount(CurrencyCount + points);
				if (CurrencyEarningSuccess != null)
				{
					CurrencyEarningSuccess();
				}
			}
			else if (CurrencyEarningFail != null)
			{
				CurrencyEarningFail();
			}
		}

		void RaisePurchaseSuccess(string key)
		{
			if (InAppPurchuaseSuccess != null)
			{
				InAppPurchuaseSuccess(key);
			}
		}

		void RaisePurchaseFail(string key)
		{
			if (InAppPurchuaseFail != null)
			{
				InAppPurchuaseFail(key);
			}
		}

		#endregion

		#region Store bridge answers

		void HandleStoreInitialized()
		{
			IsInitialized = true;
			if (StoreInitialized != null)
			{
				StoreInitialized();
			}
		}

		void HandleStoreInitializeFailed()
		{
			Debug.Log("Store: the platform store did not initialize");
		}

		void HandleBuySuccess(string key)
		{
			IAPItemID itemID = (IAPItemID)Enum.Parse(typeof(IAPItemID), key);
			Grant(itemID);
			RaisePurchaseSuccess(key);
		}

		void HandleBuyFailed(string key)
		{
			Debug.Log("Store: purchase of " + key + " failed (not paid)");
			RaisePurchaseFail(key);
		}

		void HandleRestoreSuccess()
		{
			Debug.Log("Store: restore finished");
		}

		void HandleRestoreFailed()
		{
			Debug.Log("Store: restore failed");
		}

		#endregion
	}
}
