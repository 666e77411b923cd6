/*
 * Declares a read-only input device contract that reports analog axes, sticks, triggers, bumpers
 * and buttons as floats, along with per-button press flags; SetProfileState hands the device a
 * ProfileState.
 */
using System.CodeDom;

namespace InputManagement
{
	public interface IInputDevice
	{
		string Name { get; }

		float LeftStickX { get; }

		float LeftStickY { get; }

		float LeftStickButton { get; }

		float RightStickX { get; }

		float RightStickY { get; }

		float RightStickButton { get; }

		float DPadX { get; }

		float DPadY { get; }

		float Action1 { get; }

		float Action2 { get; }

		float Action3 { get; }

		float Action4 { get; }

		/// <summary>
		/// Action1 to Action4 and Command each pair a float reading with a bool press flag.
		/// </summary>
		bool Action1WasPressed { get; }
		
		bool Action2WasPressed { get; }
		
		bool Action3WasPressed { get; }
		
		bool Action4WasPressed { get; }

		float LeftTrigger { get; }

		float RightTrigger { get; }

		float LeftBumper { get; }

		float RightBumper { get; }
		
		float Command { get; }

		bool CommandWasPressed { get; }

		void SetProfileState (ProfileState profileState);
	}
}
