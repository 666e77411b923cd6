/*
 * Describes how one pad model's controls map to Unity input axis names and key codes, along with
 * the inversion flags and deadzones that PadInputData applies. The field initialisers form a
 * default layout, which PadInputData uses unchanged when no named entry matches the device.
 */
using UnityEngine;

public class PadInputMapping {
	/// <summary>
	/// Never assigned, so it holds KeyCode's default value; mappings use it for controls that have
	/// no key.
	/// </summary>
	public static readonly KeyCode KeycodeEmpty;

	/// <summary>
	/// PadInputData checks whether this text, lowercased, appears inside the lowercased device
	/// name.
	/// </summary>
	public string padName = string.Empty;

	public bool flipHorizontalLeftStick;
	public bool flipHorizontalRightStick;
	public bool flipVerticalLeftStick;
	public bool flipVerticalRightStick;

	public string leftStickHorizontal = "joystickAxis1";
	public string leftStickVertical =  "joystickAxis2";
	public string rightStickHorizontal = "joystickAxis3";
	public string rightStickVertical = "joystickAxis4";
	public string dPadHorizontal = "joystickAxis5";
	public string dPadVertical = "joystickAxis6";
	public string R2Analog = "joystickAxis12";
	public string L2Analog = "joystickAxis13";

	public KeyCode leftStickButton = KeyCode.JoystickButton8;
	public KeyCode rightStickButton = KeyCode.JoystickButton9;

	public KeyCode dPadLeft = KeyCode.LeftArrow;
	public KeyCode dPadRight = KeyCode.RightArrow;
	public KeyCode dPadUp = KeyCode.UpArrow;
	public KeyCode dPadDown = KeyCode.DownArrow;

	public KeyCode pause = KeyCode.JoystickButton10;

	public KeyCode buttonA = KeyCode.JoystickButton0;
	public KeyCode buttonB = KeyCode.JoystickButton1;
	public KeyCode buttonX = KeyCode.JoystickButton2;
	public KeyCode buttonY = KeyCode.JoystickButton3;

	public KeyCode L1 = KeyCode.JoystickButton4;
	public KeyCode L2 = KeycodeEmpty;
	public KeyCode R1 = KeyCode.JoystickButton5;
	public KeyCode R2 = KeycodeEmpty;

	/// <summary>
	/// D-pad axes must exceed dPadDeadZone in magnitude to count as pressed, and stick axes below
	/// stickDeadZone are zeroed.
	/// </summary>
	public float dPadDeadZone = 0.05f;
	public float stickDeadZone = 0.05f;
}
