/*
 * Toggles a car between its normal tuning and a sport tuning. On the way in, it multiplies engine,
 * steering, engine-sound and both axles' settings by the factors below. On the way out, it divides
 * by the same factors. Awake caches the sibling components and starts in normal mode. Each
 * ChangeMode call rescales everything, has CarDynamics re-apply wheel and brake parameters, and
 * only then flips the mode.
 */
using UnityEngine;

public class CarSportMode:MonoBehaviour
{
	/// <summary>
	/// True while the sport factors are applied; it is flipped at the end of ChangeMode, so every
	/// scaling line reads the state from before the switch.
	/// </summary>
	public bool sportMode;
	
	private CarController _controller;
	private Drivetrain _drivetrain;
	private SoundController _soundController;
	private Axles _axles;
	private CarDynamics _carDynamics;
	
	/// <summary>
	/// Each factor is applied on entry and inverted on exit, so factors must be nonzero and must
	/// not change while sport mode is on, or leaving will not restore the original values; a factor
	/// of 1 leaves its field alone.
	/// </summary>
	[Space(20)]
	[Header("Multiplers (no overrides)")]
	[Space(5)]
	public float maxPower = 2;
	public float maxTorque = 2;
	public float shiftTime = 0.5f;
	public float finalDriveRatio = 0.8f;
	[Space(10)]
	public float steerReleaseTime = 0.5f;
	public float steerTime = 0.5f;
	public float veloSteerReleaseTime = 0.5f;
	public float veloSteerTime = 0.5f;
	[Space(10)]
	public float engineThrottlePitchFactor = 1.5f;
	[Space(10)]
	public float forwardGripFactor = 1;
	public float sidewaysGripFactor = 1;
	public float brakeFrictionTorque = 1;
	public float suspensionRate = 1;
	public float bumpRate = 1;
	public float reboundRate = 1;
	
	
	//----------------------
	
	private void Awake()
	{
		sportMode = false;
		
		_controller = GetComponent<CarController>();
		_drivetrain = GetComponent<Drivetrain>();
		_soundController = GetComponent<SoundController>();
		_axles = GetComponent<Axles>();
		_carDynamics = GetComponent<CarDynamics>();
	}
	
	//----------------------
	
	public void ChangeMode()
	{
		// Returns before touching anything, leaving sportMode unchanged, when any component is
		// missing.
		if (_controller == null || _drivetrain == null || _soundController == null || _axles == null || _carDynamics == null)
		{
			Debug.LogWarning("Missing some car component");
			return;
		}

		// Example: drivetrain.maxPower 100 with factor 2 becomes 200 on entry and 200 * (1/2) =
		// 100 on exit; shiftTime 1 with factor 0.5 becomes 0.5, halving the shift time.
		_drivetrain.maxPower *= sportMode ? 1 / maxPower : maxPower;
		_drivetrain.maxTorque *= sportMode ? 1 / maxTorque : maxTorque;
		_drivetrain.shiftTime *= sportMode ? 1 / shiftTime : shiftTime;
		_drivetrain.finalDriveRatio *= sportMode ? 1 / finalDriveRatio : finalDriveRatio;

		_controller.steerReleaseTime *= sportMode ? 1 / steerReleaseTime : steerReleaseTime;
		_controller.steerTime *= sportMode ? 1 / steerTime : steerTime;
		_controller.veloSteerReleaseTime *= sportMode ? 1 / veloSteerReleaseTime : veloSteerReleaseTime;
		_controller.veloSteerTime *= sportMode ? 1 / veloSteerTime : veloSteerTime;
		
		_soundController.engineThrottlePitchFactor *= sportMode ? 1 / engineThrottlePitchFactor : engineThrottlePitchFactor;
		
		// Front and rear axles take the same grip, brake and suspension factors.
		_axles.frontAxle.forwardGripFactor *= sportMode ? 1 / forwardGripFactor : forwardGripFactor;
		_axles.frontAxle.sidewaysGripFactor *= sportMode ? 1 / sidewaysGripFactor : sidewaysGripFactor;
		_axles.frontAxle.brakeFrictionTorque *= sportMode ? 1 / brakeFrictionTorque : brakeFrictionTorque;
		_axles.frontAxle.suspensionRate *= sportMode ? 1 / suspensionRate : suspensionRate;
		_axles.frontAxle.bumpRate *= sportMode ? 1 / bumpRate : bumpRate;
		_axles.frontAxle.reboundRate *= sportMode ? 1 / reboundRate : reboundRate;
		
		_axles.rearAxle.forwardGripFactor *= sportMode ? 1 / forwardGripFactor : forwardGripFactor;
		_axles.rearAxle.sidewaysGripFactor *= sportMode ? 1 / sidewaysGripFactor : sidewaysGripFactor;
		_axles.rearAxle.brakeFrictionTorque *= sportMode ? 1 / brakeFrictionTorque : brakeFrictionTorque;
		_axles.rearAxle.suspensionRate *= sportMode ? 1 / suspensionRate : suspensionRate;
		_axles.rearAxle.bumpRate *= sportMode ? 1 / bumpRate : bumpRate;
		_axles.rearAxle.reboundRate *= sportMode ? 1 / reboundRate : reboundRate;


		// Runs after every axle field is updated, so wheels and brakes are rebuilt from the final
		// values.
		_carDynamics.SetWheelsParams();
		_carDynamics.SetBrakes();

		sportMode = !sportMode;
	}
}
