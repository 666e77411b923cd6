using System;
using System.Collections.Generic;

namespace ParkingGame.Pickups.Coins
{
	/// <summary>
	/// Lazily created singleton that counts the coins collected during the run. It outlives scene loads,
	/// like the taken state of the coins, so a coin counts once however often its level is played.
	/// </summary>
	public class PickupCoinManager
	{
		private static PickupCoinManager instance;

		private List<PersistentCoin> coins = new List<PersistentCoin>();

		public event Action CoinCountChangedEvent;

		public static PickupCoinManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PickupCoinManager();
				}
				return instance;
			}
		}

		public int CurrentlyCollectedCoinsCount { get; private set; }

		public void RegisterClient(PersistentCoin coin)
		{
			if (!coins.Contains(coin))
			{
				coins.Add(coin);
				coin.CollectedEvent += HandleCoinCollected;
			}
		}

		public void RemoveClient(PersistentCoin coin)
		{
			coin.CollectedEvent -= HandleCoinCollected;
			coins.Remove(coin);
		}

		private void HandleCoinCollected(ICoin coin)
		{
			CurrentlyCollectedCoinsCount += coin.Value;
			if (CoinCountChangedEvent != null)
			{
				CoinCountChangedEvent();
			}
		}
	}
}
