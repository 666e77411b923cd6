/*
 * An empty component marked to run in edit mode; it defines no behaviour.
 */
using UnityEngine;

namespace ParkingGame.Pickups{
	[ExecuteInEditMode]
	public class PersistentPickupEditor : MonoBehaviour {}
}
