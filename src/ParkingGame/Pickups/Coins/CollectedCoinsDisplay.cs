/*
 * Shows the collected coin count in a DisplayItemCount and refreshes it when the coin count
 * changes or when GameManager raises LevelLoaded.
 */
using UnityEngine;
using ParkingGame.Gameplay;

namespace ParkingGame.Pickups.Coins {
	public class CollectedCoinsDisplay : MonoBehaviour {
		public DisplayItemCount displayCount;

		void Start () {
			// A display assigned in the inspector is kept; otherwise the first one found on this
			// object or its children is used.
			if (displayCount == null) {
				displayCount = GetComponentInChildren<DisplayItemCount> ();
			}

			PickupCoinManager.Instance.CoinCountChangedEvent += HandleCoinCountChangedEvent;
			GameManager.Instance.LevelLoaded += HandleLevelLoaded;
		}
	
		void OnDestroy(){
			// Either manager may already be gone during teardown, so each one is checked before
			// unsubscribing.
			if (PickupCoinManager.Instance != null) {
				PickupCoinManager.Instance.CoinCountChangedEvent -= HandleCoinCountChangedEvent;
			}

			if (GameManager.Instance != null) {
				GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
			}
		}

		private void HandleLevelLoaded ()
		{
			displayCount.Count = PickupCoinManager.Instance.CurrentlyCollectedCoinsCount;
		}

		private void HandleCoinCountChangedEvent ()
		{
			displayCount.Count = PickupCoinManager.Instance.CurrentlyCollectedCoinsCount;
		}
	}
}
