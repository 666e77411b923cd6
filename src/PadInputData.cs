/*
 * Tracks one gamepad's state each frame through Unity's legacy Input API. The constructor marks
 * the pad connected unless its device ID is -1, and builds a table of known pad layouts. On the
 * first MyUpdate call for a connected pad, a layout is picked by matching padName against that
 * table. Later calls read sticks, triggers, D-pad and buttons through the chosen mapping. Held
 * flags persist between calls, so each ...Press flag is true only on the frame its control goes
 * down.
 */
using System;
using UnityEngine;

public class PadInputData {

	public bool padConnected;

	/// <summary>
	/// Matched case-insensitively against each mapping's padName, and only once, so it must be set
	/// before the first MyUpdate on a connected pad for a named layout to be picked.
	/// </summary>
	public string padName = "NONE";
	public int deviceID = -1;

	/// <summary>
	/// Null until the first MyUpdate on a connected pad; once it is set, detection never runs
	/// again.
	/// </summary>
	public PadInputMapping mapping;

	public PadInputMapping[] padMappings;

	public Vector2 leftStick = Vector2.zero;
	public Vector2 rightStick = Vector2.zero;
	public Vector2 dPadAxis = Vector2.zero;

	/// <summary>
	/// Each multiplier is 1 or -1, set by SetMapping from the mapping's flip flags and multiplied
	/// into the raw stick axis.
	/// </summary>
	private int flipHorizontalRightMultiplier = 1;
	private int flipHorizontalLeftMultiplier = 1;

	private int flipVerticalRightMultiplier = 1;
	private int flipVerticalLeftMultiplier = 1;

	public bool leftStickButton;
	public bool rightStickButton;

	public bool dPadLeft;
	public bool dPadRight;
	public bool dPadUp;
	public bool dPadDown;

	public bool pause;

	public bool buttonA;
	public bool buttonB;
	public bool buttonX;
	public bool buttonY;

	public bool L1;
	public float L2Analog;
	public bool L2;
	public bool R1;
	public float R2Analog;
	public bool R2;

    /// <summary>
    /// Edge flags, true only on the frame the matching held flag goes from false to true.
    /// </summary>
    public bool dPadLeftPress;
	public bool dPadRightPress;
	public bool dPadUpPress;
	public bool dPadDownPress;

	public bool pausePress;

	public bool buttonAPress;
	public bool buttonBPress;
	public bool buttonXPress;
	public bool buttonYPress;

	public bool leftStickButtonPress;
	public bool rightStickButtonPress;

	public bool L1Press;
	public bool L2Press;
	public bool R1Press;
	public bool R2Press;

	/// <summary>
	/// A deviceID of -1 means no pad, and any other value counts as connected; the mapping table is
	/// built per instance.
	/// </summary>
	public PadInputData(int deviceID)
	{
		this.deviceID = deviceID;
		if(deviceID == -1) {
			padConnected = false;
		} else {
			padConnected = true;
		}
		InitPadMapping();
	}

	/// <summary>
	/// Call once per frame: detection runs on the first call, and input reads start on the call
	/// after it.
	/// </summary>
	public void MyUpdate () {
		if(!padConnected) {
			return;
		}

		// The call that picks the mapping returns early, so every input keeps its initial zero or
		// false value until the next call.
		if(mapping == null) {
			DetectActiveControllerMapping();
			return;
		}

		// Sticks
        leftStick.x = flipHorizontalLeftMultiplier * Input.GetAxis(mapping.leftStickHorizontal);
        leftStick.y = flipVerticalLeftMultiplier * Input.GetAxis(mapping.leftStickVertical);

		ApplyStickDeadzone(ref leftStick);

		rightStick.x = flipHorizontalRightMultiplier * Input.GetAxis(mapping.rightStickHorizontal);
		rightStick.y = flipVerticalRightMultiplier * Input.GetAxis(mapping.rightStickVertical);

		ApplyStickDeadzone(ref rightStick);

		// Triggers
	    R2Analog = Input.GetAxis(mapping.R2Analog);
	    L2Analog = Input.GetAxis(mapping.L2Analog);

		// Buttons
		dPadLeftPress = GetDpadStateSmaller(mapping.dPadLeft, mapping.dPadHorizontal) && ! dPadLeft;
		dPadRightPress = GetDpadStateGreater(mapping.dPadRight, mapping.dPadHorizontal) && ! dPadRight;
		dPadUpPress = GetDpadStateGreater(mapping.dPadUp, mapping.dPadVertical) && ! dPadUp;
		dPadDownPress = GetDpadStateSmaller(mapping.dPadDown, mapping.dPadVertical) && ! dPadDown;

		leftStickButtonPress = Input.GetKey(mapping.leftStickButton) && ! leftStickButton;
		rightStickButtonPress = Input.GetKey(mapping.rightStickButton) && ! rightStickButton;

		buttonAPress = Input.GetKey(mapping.buttonA) && ! buttonA;
		buttonBPress = Input.GetKey(mapping.buttonB) && ! buttonB;
		buttonXPress = Input.GetKey(mapping.buttonX) && ! buttonX;
		buttonYPress = Input.GetKey(mapping.buttonY) && ! buttonY;

		L1Press = Input.GetKey(mapping.L1) && ! L1;
		L2Press = Input.GetKey(mapping.L2) && ! L2;
		R1Press = Input.GetKey(mapping.R1) && ! R1;
		R2Press = Input.GetKey(mapping.R2) && ! R2;

		pausePress = Input.GetKey(mapping.pause) && ! pause;

		dPadLeft = GetDpadStateSmaller(mapping.dPadLeft, mapping.dPadHorizontal);
		dPadRight = GetDpadStateGreater(mapping.dPadRight, mapping.dPadHorizontal);
		dPadUp = GetDpadStateGreater(mapping.dPadUp, mapping.dPadVertical);
	    dPadDown = GetDpadStateSmaller(mapping.dPadDown, mapping.dPadVertical);

		// Each direction maps to -1, 0 or 1: left held alone gives x = -1, and left and right held
		// together cancel to 0.
		dPadAxis.x = -System.Convert.ToInt32(dPadLeft) + System.Convert.ToInt32(dPadRight);
	    dPadAxis.y = -System.Convert.ToInt32(dPadDown) + System.Convert.ToInt32(dPadUp);


		leftStickButton = Input.GetKey(mapping.leftStickButton);
		rightStickButton = Input.GetKey(mapping.rightStickButton);

		buttonA = Input.GetKey(mapping.buttonA);
		buttonB = Input.GetKey(mapping.buttonB);
		buttonX = Input.GetKey(mapping.buttonX);
		buttonY = Input.GetKey(mapping.buttonY);

		L1 = Input.GetKey(mapping.L1);
		L2 = Input.GetKey(mapping.L2);
		R1 = Input.GetKey(mapping.R1);
		R2 = Input.GetKey(mapping.R2);

		pause = Input.GetKey(mapping.pause);
	}

	/// <summary>
	/// Counts as pressed if the key is held or the axis passes the positive deadzone, e.g. 0.5 &gt;
	/// 0.05; the key and the axis are alternative sources for the same direction.
	/// </summary>
	private bool GetDpadStateGreater(KeyCode dpadKey, string dpadAxis)
	{
		return (Input.GetKey(dpadKey) || Input.GetAxis(dpadAxis) > mapping.dPadDeadZone);
	}

	/// <summary>
	/// Mirror of GetDpadStateGreater for the negative direction: the axis must fall below
	/// -dPadDeadZone, e.g. -0.5 &lt; -0.05.
	/// </summary>
	private bool GetDpadStateSmaller(KeyCode dpadKey, string dpadAxis)
	{
		return (Input.GetKey(dpadKey) || Input.GetAxis(dpadAxis) < -mapping.dPadDeadZone);
	}

	/// <summary>
	/// Zeroes each axis on its own rather than by stick radius: with a deadzone of 0.05, (0.03,
	/// 0.8) becomes (0, 0.8).
	/// </summary>
	private void ApplyStickDeadzone(ref Vector2 stickInput)
	{
		for (var i = 0; i < 2; i++)
		{
			if (Mathf.Abs(stickInput[i]) < mapping.stickDeadZone)
			{
				stickInput[i] = 0.0f;
			}
		}
	}

	/// <summary>
	/// The first table entry whose padName is a lowercase substring of the device name wins. If
	/// none matches, a default-constructed mapping is used, so mapping is always non-null
	/// afterwards.
	/// </summary>
	private void DetectActiveControllerMapping() {
	    for (var i = 0; i < padMappings.Length; i++) {
	        if (padName.ToLower().Contains(padMappings[i].padName.ToLower())) {
	            SetMapping(padMappings[i]);
	            return;
	        }
	    }

	    SetMapping(new PadInputMapping());
	}

	/// <summary>
	/// Each multiplier is set in both branches, so replacing a mapping never keeps an inversion
	/// left over from the previous one.
	/// </summary>
	private void SetMapping(PadInputMapping padMapping) {
		mapping = padMapping;

		// Invert axes if necessary
		if (mapping.flipHorizontalLeftStick) {
			flipHorizontalLeftMultiplier = -1;
		}
		else {
			flipHorizontalLeftMultiplier = 1;
		}

		if(mapping.flipHorizontalRightStick) {
			flipHorizontalRightMultiplier = -1;
		}
		else {
			flipHorizontalRightMultiplier = 1;
		}

		if (mapping.flipVerticalLeftStick) {
			flipVerticalLeftMultiplier = -1;
		}
		else {
			flipVerticalLeftMultiplier = 1;
		}

		if(mapping.flipVerticalRightStick) {
			flipVerticalRightMultiplier = -1;
		}
		else {
			flipVerticalRightMultiplier = 1;
		}
	}

	/// <summary>
	/// Fills the lookup table used by DetectActiveControllerMapping, where entry order decides
	/// ties. No entry sets a flip flag or a deadzone, so those keep their PadInputMapping defaults.
	/// </summary>
	void InitPadMapping()
	{
		this.padMappings = new[] {
			// Moga Pro
			new PadInputMapping {
				padName = "MOGA",
				leftStickHorizontal = "joystickAxis1",
				leftStickVertical =  "joystickAxis2",
				rightStickHorizontal = "joystickAxis3",
				rightStickVertical = "joystickAxis4",
				dPadHorizontal = "joystickAxis5",
				dPadVertical = "joystickAxis6",
				R2Analog = "joystickAxis12",
				L2Analog = "joystickAxis13",

				leftStickButton = KeyCode.JoystickButton8,
				rightStickButton = KeyCode.JoystickButton9,
				dPadLeft = KeyCode.LeftArrow,
				dPadRight = KeyCode.RightArrow,
				dPadUp = KeyCode.UpArrow,
				dPadDown = KeyCode.DownArrow,
				pause = KeyCode.JoystickButton10,
				buttonA = KeyCode.JoystickButton0,
				buttonB = KeyCode.JoystickButton1,
				buttonX = KeyCode.JoystickButton2,
				buttonY = KeyCode.JoystickButton3,
				L1 = KeyCode.JoystickButton4,
				L2 = PadInputMapping.KeycodeEmpty,
				R1 = KeyCode.JoystickButton5,
				R2 = PadInputMapping.KeycodeEmpty,
			},
			// Amazon
			new PadInputMapping {
				padName = "Amazon Fire Game Controller",
				leftStickHorizontal = "joystickAxis1",
				leftStickVertical =  "joystickAxis2",
				rightStickHorizontal = "joystickAxis3",
				rightStickVertical = "joystickAxis4",
				R2Analog = "joystickAxis12",
				L2Analog = "joystickAxis13",
				dPadHorizontal = "joystickAxis5",
				dPadVertical = "joystickAxis6",

				dPadLeft = KeyCode.LeftArrow,
				dPadRight = KeyCode.RightArrow,
				dPadUp = KeyCode.UpArrow,
				dPadDown = KeyCode.DownArrow,
				pause = KeyCode.JoystickButton10,
				buttonA = KeyCode.JoystickButton0,
				buttonB = KeyCode.JoystickButton1,
				buttonX = KeyCode.JoystickButton2,
				buttonY = KeyCode.JoystickButton3,
				L1 = KeyCode.JoystickButton4,
				L2 = KeyCode.JoystickButton8,
				R1 = KeyCode.JoystickButton5,
				R2 = KeyCode.JoystickButton9,
			},
			// NVIDIA SHIELD
			new PadInputMapping {
				padName = "NVIDIA Corporation NVIDIA Controller",
				leftStickHorizontal = "joystickAxis1",
				leftStickVertical =  "joystickAxis2",
				rightStickHorizontal = "joystickAxis3",
				rightStickVertical = "joystickAxis4",
				R2Analog = "joystickAxis12",
				L2Analog = "joystickAxis13",
				dPadHorizontal = "joystickAxis5",
				dPadVertical = "joystickAxis6",

				dPadLeft = KeyCode.LeftArrow,
				dPadRight = KeyCode.RightArrow,
				dPadUp = KeyCode.UpArrow,
				dPadDown = KeyCode.DownArrow,
				pause = KeyCode.JoystickButton10,
				buttonA = KeyCode.JoystickButton0,
				buttonB = KeyCode.JoystickButton1,
				buttonX = KeyCode.JoystickButton2,
				buttonY = KeyCode.JoystickButton3,
				L1 = KeyCode.JoystickButton4,
				L2 = PadInputMapping.KeycodeEmpty,
				R1 = KeyCode.JoystickButton5,
				R2 = PadInputMapping.KeycodeEmpty,
			},
			// ASUS
			new PadInputMapping {
				padName = "ASUS Gamepad",
				leftStickHorizontal = "joystickAxis1",
				leftStickVertical =  "joystickAxis2",
				rightStickHorizontal = "joystickAxis3",
				rightStickVertical = "joystickAxis4",
				R2Analog = "joystickAxis12",
				L2Analog = "joystickAxis13",
				dPadHorizontal = "joystickAxis5",
				dPadVertical = "joystickAxis6",

				dPadLeft = KeyCode.LeftArrow,
				dPadRight = KeyCode.RightArrow,
				dPadUp = KeyCode.UpArrow,
				dPadDown = KeyCode.DownArrow,
				pause = KeyCode.Escape,
				buttonA = KeyCode.JoystickButton0,
				buttonB = KeyCode.JoystickButton1,
				buttonX = KeyCode.JoystickButton2,
				buttonY = KeyCode.JoystickButton3,
				L1 = KeyCode.JoystickButton4,
				L2 = PadInputMapping.KeycodeEmpty,
				R1 = KeyCode.JoystickButton5,
				R2 = PadInputMapping.KeycodeEmpty,
			},
		};
	}

}
