/*
 * Declares combinable bit flags for camera positions; Back|Left gives 0x09.
 */
using System;

namespace ParkingGame.Cameras
{
	[Flags]
	public enum RelativeCameraPosition
	{
		Back = 0x01,
		Front = 0x02,
		Right = 0x04,
		Left = 0x08,
		Center = 0x10,
		Free = 0x20,
		Bonnet = 0x40
	}
}
