using System;
using ParkingGame.Gameplay;
using ParkingGame.Waypoints;
using UnityEngine;

/// <summary>
/// The airplane level's hub: holds the flight input axes, the invert and joystick state, the
/// cockpit arrows and the landing place the FlightSimulator flies to, keeps the latest save of
/// the airplane (taken at the start and at every visited waypoint) and ends the level through the
/// FlightFinishMonitor once the airplane has landed.
/// </summary>
public class FlightManager : MonoBehaviour
{
	public static FlightManager Instance { get; private set; }

	/// <summary>
	/// The stick or tilt was inverted (true) or set back (false).
	/// </summary>
	public event InvertInputAction InvertInput;
	/// <summary>
	/// The brake button was pressed (true) or let go (false).
	/// </summary>
	public event Action<bool> BreakButtonPressedEvent;
	/// <summary>
	/// Sets the throttle lever when the airplane is loaded: full when it starts in the air.
	/// </summary>
	public event SetThrottleVal SetThrottleValEvent;

	public FlightSimulatorTypes flightSimulatorType = FlightSimulatorTypes.pro;
	public Camera CarCamera;
	public GameObject arrow_north;
	public GameObject arrow_compass_rot_bone;
	public GameObject arrow_speedMeter;
	public GameObject landingPlaceMarker;
	public LayerMask wheelsLayer;
	public LayerMask landingAreaLayer;

	[HideInInspector]
	public FlightSimulator flightSim;
	[HideInInspector]
	public FlightFinishMonitor finishMonitor;
	[HideInInspector]
	public bool joystickIsInUse;
	[HideInInspector]
	public bool isInputModeInvert;
	[HideInInspector]
	public bool runOutOfFuel;
	[HideInInspector]
	public float axisHorizontal;
	[HideInInspector]
	public float axisVertical;
	[HideInInspector]
	public float airplane_speedRelativeToMax;
	/// <summary>
	/// The device's tilt at rest; tilt steering measures from it.
	/// </summary>
	[HideInInspector]
	public Vector3 accelerometerDefault;
	[HideInInspector]
	public int numberOfVisitedWaypoints;

	private AirplaneData savedAirplaneData = new AirplaneData();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		accelerometerDefault = Input.acceleration;
		GameManager.Instance.VehicleLoaded += HandleVehicleLoaded;
		GameManager.Instance.GameRestart += HandleGameRestart;
		WaypointManager.Instance.WaypointVisited += HandleWaypointVisited;
	}

	void OnDestroy()
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.VehicleLoaded -= HandleVehicleLoaded;
			GameManager.Instance.GameRestart -= HandleGameRestart;
		}
		if (WaypointManager.Instance != null)
		{
			WaypointManager.Instance.WaypointVisited -= HandleWaypointVisited;
		}
		if (Instance == this)
		{
			Instance = null;
		}
	}

	void Update()
	{
		if (flightSim == null)
		{
			return;
		}
		airplane_speedRelativeToMax = flightSim.speedRelativeToMax;
		// The propellers, trails and smog read the airplane's speed (units per second) and whether it flies.
		FlyScript.speedAirPlane = flightSim.Velocity;
		FlyScript.wingTrails = !flightSim.planeIsOnLand && flightSim.altitude > 1f;
	}

	void HandleVehicleLoaded()
	{
		if (SetThrottleValEvent != null)
		{
			bool inAir = flightSim != null && flightSim.levelStartInAir;
			SetThrottleValEvent(inAir ? 1f : 0f, inAir);
		}
	}

	void HandleGameRestart()
	{
		numberOfVisitedWaypoints = 0;
		runOutOfFuel = false;
	}

	void HandleWaypointVisited(Waypoint waypoint, bool last)
	{
		numberOfVisitedWaypoints++;
		if (flightSim != null)
		{
			SaveAirplaneData(flightSim.GetAirplaneData);
		}
	}

	/// <summary>
	/// The FlightSimulator inverts the pitch of every stick and of the tilt by the flag; InvertInput is not
	/// raised here, or FlightJoystick would invert the same pitch a second time.
	/// </summary>
	public void SetInvertInputMode(bool invert)
	{
		isInputModeInvert = invert;
	}

	/// <summary>
	/// Keeps a copy of the data: the airplane hands out the same object every time.
	/// </summary>
	public void SaveAirplaneData(AirplaneData data)
	{
		savedAirplaneData.airplanePos = data.airplanePos;
		savedAirplaneData.airplaneRot = data.airplaneRot;
		savedAirplaneData.wasOnLand = data.wasOnLand;
	}

	/// <summary>
	/// Raised by the brake button through FlyScript.
	/// </summary>
	public void PressBreakButton(bool touchDown)
	{
		if (BreakButtonPressedEvent != null)
		{
			BreakButtonPressedEvent(touchDown);
		}
	}

	/// <summary>
	/// The airplane has landed after its last waypoint: the finish monitor ends the level.
	/// </summary>
	public void FinishLevelWithSuccess()
	{
		if (finishMonitor != null)
		{
			finishMonitor.FinishGameWithSuccess();
		}
	}
}
