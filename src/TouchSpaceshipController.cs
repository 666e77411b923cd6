/*
 * Feeds the ship from the shared PlayerInput values: throttle, brakes and steering, with vertical
 * turn and spin always zero.
 */
using UnityEngine;

public class TouchSpaceshipController : SpaceshipController
{
	public override void GetInput(out float throttle, out float brakes, out float spinAngle, out float verticalTurn, out float horizontalTurn)
	{
		throttle = PlayerInput.Instance.Throttle;
		brakes = PlayerInput.Instance.Brakes;
		horizontalTurn = PlayerInput.Instance.Steer;
		verticalTurn = 0;
		spinAngle = 0;
	}
}
