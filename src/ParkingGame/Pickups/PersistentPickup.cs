using System.Collections.Generic;
using DataManagement;
using UnityEngine;
using ParkingGame.Levels;

namespace ParkingGame.Pickups
{
	/// <summary>
	/// A pickup the vehicle takes by driving into its trigger. Once taken it stays taken: its state is
	/// saved by ElementGUID and given back when the level is loaded or restarted, and at the game's next start.
	/// </summary>
	public class PersistentPickup : MonoBehaviour, IPersistentLevelObject
	{
		/// <summary>
		/// Where the states of the pickups taken so far are saved, kept across level loads and starts of the game.
		/// </summary>
		private const string KeptStatePath = "persistent_pickups";

		[SerializeField]
		private string elementGUID;

		private bool pickedUp;

		public event ObjectStateChanged StateChanged;

		/// <summary>
		/// Unique key of the pickup; the object's name and position when none was given.
		/// </summary>
		public string ElementGUID
		{
			get
			{
				if (string.IsNullOrEmpty(elementGUID))
				{
					elementGUID = name + transform.position;
				}
				return elementGUID;
			}
			set { elementGUID = value; }
		}

		public bool PickedUp
		{
			get { return pickedUp; }
		}

		protected virtual void Start()
		{
			foreach (PersistentObjectState state in LoadKeptState().ObjectsState)
			{
				if (state.ObjectGUID == ElementGUID)
				{
					SetObjectState(state.ObjectState);
				}
			}
		}

		protected virtual void OnDestroy()
		{
		}

		private void OnTriggerEnter(Collider other)
		{
			if (!pickedUp && other.gameObject.layer == LayerMask.NameToLayer("Vehicle"))
			{
				OnPickedUp();
			}
		}

		/// <summary>
		/// Keeps the taken state and hides the pickup.
		/// </summary>
		protected virtual void OnPickedUp()
		{
			PersistentLevelState keptState = LoadKeptState();
			keptState.ObjectsState.Add(new PersistentObjectState { ObjectGUID = ElementGUID, ObjectState = true });
			new DocsDataManager().SaveData(KeptStatePath, keptState);
			SetObjectState(true);
			if (StateChanged != null)
			{
				StateChanged(this, true);
			}
		}

		private static PersistentLevelState LoadKeptState()
		{
			return new DocsDataManager().LoadData<PersistentLevelState>(KeptStatePath) ?? new PersistentLevelState { ObjectsState = new List<PersistentObjectState>() };
		}

		/// <summary>
		/// state is true for a taken pickup, which is hidden.
		/// </summary>
		public void SetObjectState(object state)
		{
			pickedUp = (bool)state;
			gameObject.SetActive(!pickedUp);
		}
	}
}
