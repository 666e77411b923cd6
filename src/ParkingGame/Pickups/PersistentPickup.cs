using System.Collections.Generic;
using UnityEngine;
using ParkingGame.Levels;

namespace ParkingGame.Pickups
{
	/// <summary>
	/// A pickup the vehicle takes by driving into its trigger. Once taken it stays taken for the rest of
	/// the run: its state is kept by ElementGUID and given back when the level is loaded or restarted.
	/// </summary>
	public class PersistentPickup : MonoBehaviour, IPersistentLevelObject
	{
		/// <summary>
		/// States of the pickups taken so far, kept across level loads.
		/// </summary>
		private static PersistentLevelState keptState = new PersistentLevelState { ObjectsState = new List<PersistentObjectState>() };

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
			foreach (PersistentObjectState state in keptState.ObjectsState)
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
			keptState.ObjectsState.Add(new PersistentObjectState { ObjectGUID = ElementGUID, ObjectState = true });
			SetObjectState(true);
			if (StateChanged != null)
			{
				StateChanged(this, true);
			}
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
