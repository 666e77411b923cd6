/*
 * A persistent pickup that registers with PickupCoinManager after the base Start runs and raises
 * CollectedEvent when it is picked up. Value reports how much the coin is worth, which is 1 unless
 * changed.
 */
using System;
using ParkingGame;
using ParkingGame.Gameplay;
using UnityEngine;

namespace ParkingGame.Pickups.Coins
{
	public class PersistentCoin : PersistentPickup, ICoin
	{
		#region fields

		[HideInInspector]
		public int value = 1;
		#endregion

		#region properties

		public int Value {
			get {
				return value;
			}
		}

		#endregion

		#region protected methods

		protected override void Start ()
		{
			base.Start ();
			PickupCoinManager.Instance.RegisterClient (this);
		}

		/// <summary>
		/// The base OnDestroy runs first. The coin is then removed from the manager, if it
		/// still exists.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			if (PickupCoinManager.Instance != null) {
				PickupCoinManager.Instance.RemoveClient (this);
			}
		}

		#endregion

		#region ICoin implementation

		public event System.Action<ICoin> CollectedEvent;

		protected override void OnPickedUp ()
		{
			// Listeners receive the event before the base pickup handling runs; with no
			// subscribers, nothing is raised.
			if (CollectedEvent != null) {
				CollectedEvent (this);
			}

			base.OnPickedUp ();
		}

		#endregion
	}
}
