/*
 * Adds nothing, so snapping uses MovementHelper's ground offset unchanged.
 */
using UnityEngine;

namespace ParkingGame{
	public class FixedHeightMovementHelper : MovementHelper {
	}
}
