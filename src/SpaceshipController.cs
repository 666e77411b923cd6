/*
 * Base for input sources; Spaceship polls GetInput once per frame.
 */
using UnityEngine;

public abstract class SpaceshipController : MonoBehaviour
{
	public abstract void GetInput(out float throttle, out float brakes, out float spinAngle, out float verticalTurn, out float horizontalTurn);
}
