using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	public enum ArrowState
	{
		Default,
		Midlight, // During 1 second strenghtened color to attract the player
		Highlight, // During 4-10 seconds more strenghtened highlighted color
		MidlightAfter // After 4-10 seconds hightlight is changed to another color to note that player has forgotten about it
	}
}
