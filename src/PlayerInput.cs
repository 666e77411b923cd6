using System;
using UnityEngine;

/// <summary>
/// The player's driving input, gathered once a frame from the keyboard and pad (arrow keys or the
/// "Vertical"/"Horizontal" axes, Space for the handbrake, pad shoulders for gears) and from the
/// on-screen InputControlls, whichever is pushed further. Vehicles and their controllers read it;
/// gear actions are raised as ActionInputRegistered.
/// </summary>
public class PlayerInput : MonoBehaviour
{
	public enum InputActions
	{
		GearUp,
		GearDown
	}

	/// <summary>
	/// Range of the steering sensitivity the settings slider sets (1 is neutral).
	/// </summary>
	public static float minSteerSensitivity = 0.5f;
	public static float maxSteerSensitivity = 1.5f;

	public static PlayerInput Instance { get; private set; }

	public event Action<InputActions, object[]> ActionInputRegistered;

	public float Throttle { get; private set; }
	public float Brakes { get; private set; }
	public float Steer { get; private set; }
	public float HandBrake { get; private set; }
	public float CyclicUpDown { get; private set; }
	public float CyclicLeftRight { get; private set; }

	/// <summary>
	/// The engine runs (it is never switched off by the player).
	/// </summary>
	public bool Engine { get; set; }

	/// <summary>
	/// Steering is mirrored (left input turns right).
	/// </summary>
	public bool ReverseSteering { get; set; }

	private bool manualReverse;
	private float steeringSensitivity = 1f;
	private PadInputData pad;

	/// <summary>
	/// Handed on to every vehicle in the scene.
	/// </summary>
	public bool ManualReverse
	{
		get { return manualReverse; }
		set
		{
			manualReverse = value;
			foreach (Vehicle vehicle in FindObjectsOfType<Vehicle>())
			{
				vehicle.ManualReverse = value;
			}
		}
	}

	/// <summary>
	/// Handed on to every vehicle in the scene.
	/// </summary>
	public float SteeringSensitivity
	{
		get { return steeringSensitivity; }
		set
		{
			steeringSensitivity = value;
			foreach (Vehicle vehicle in FindObjectsOfType<Vehicle>())
			{
				vehicle.SteeringSensitivity = value;
			}
		}
	}

	void Awake()
	{
		Instance = this;
		Engine = true;
		pad = new PadInputData(0);
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Raises an input action (a gear change) for whoever listens.
	/// </summary>
	public void RegisterActionInput(InputActions action, params object[] param)
	{
		if (ActionInputRegistered != null)
		{
			ActionInputRegistered(action, param);
		}
	}

	void Update()
	{
		pad.MyUpdate();

		float vertical = Input.GetAxis("Vertical");
		float horizontal = Input.GetAxis("Horizontal");
		float throttle = Mathf.Max(vertical, 0f);
		float brakes = Mathf.Max(-vertical, 0f);
		float steer = horizontal;
		float handBrake = Input.GetKey(KeyCode.Space) ? 1f : 0f;

		if (pad.mapping != null)
		{
			throttle = Mathf.Max(throttle, Mathf.Max(pad.dPadAxis.y, 0f), pad.R2Analog);
			brakes = Mathf.Max(brakes, Mathf.Max(-pad.dPadAxis.y, 0f), pad.L2Analog);
			steer = Furthest(Furthest(steer, pad.dPadAxis.x), pad.leftStick.x);
			if (pad.buttonA) handBrake = 1f;
			if (pad.R1Press) RegisterActionInput(InputActions.GearUp);
			if (pad.L1Press) RegisterActionInput(InputActions.GearDown);
		}

		float cyclicUpDown = 0f;
		float cyclicLeftRight = 0f;
		foreach (InputControll control in FindObjectsOfType<InputControll>())
		{
			if (!control.enabled) continue;
			switch (control.name)
			{
				case "Throttle": throttle = Furthest(throttle, control.Value); break;
				case "Brakes": brakes = Furthest(brakes, control.Value); break;
				case "Steer": steer = Furthest(steer, control.Value); break;
				case "HandBrake": handBrake = Furthest(handBrake, control.Value); break;
				case "CyclicUpDown": cyclicUpDown = Furthest(cyclicUpDown, control.Value); break;
				case "CyclicLeftRight": cyclicLeftRight = Furthest(cyclicLeftRight, control.Value); break;
			}
		}

		Throttle = Mathf.Clamp(throttle, -1f, 1f);
		Brakes = Mathf.Clamp01(brakes);
		Steer = Mathf.Clamp(ReverseSteering ? -steer : steer, -1f, 1f);
		HandBrake = Mathf.Clamp01(handBrake);
		CyclicUpDown = Mathf.Clamp(cyclicUpDown, -1f, 1f);
		CyclicLeftRight = Mathf.Clamp(cyclicLeftRight, -1f, 1f);
	}

	/// <summary>
	/// The value pushed further from 0.
	/// </summary>
	private static float Furthest(float a, float b)
	{
		return Mathf.Abs(b) > Mathf.Abs(a) ? b : a;
	}
}
