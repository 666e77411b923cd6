/*
 * Declares timeout outcomes, DoNothing (0, the default) and EndGame (1).
 */
using UnityEngine;

namespace ParkingGame.GameConfiguration
{
	public enum TimeoutBehaviour
	{
		DoNothing,
		EndGame
	}
}
