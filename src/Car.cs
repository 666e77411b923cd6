using UnityEngine;

/// <summary>
/// The player's car on UnityCar: it reaches the car's Drivetrain, CarController and SoundController,
/// passes steering sensitivity, manual reverse and driving lock on to them, and keeps the states the
/// car buttons switch (blinkers, seatbelts, wipers), showing each on its own objects when they are set.
/// </summary>
public class Car : Vehicle
{
	public GameObject[] leftBlinkerLights;
	public GameObject[] rightBlinkerLights;
	public GameObject[] wiperObjects;
	/// <summary>
	/// Seconds a blinker light stays on, then off.
	/// </summary>
	public float blinkInterval = 0.4f;

	private bool canDrive = true;
	private bool leftBlinkers;
	private bool rightBlinkers;
	private bool wipers;
	private float blinkTime;

	public Drivetrain Drivetrain
	{
		get { return GetComponent<Drivetrain>(); }
	}

	public CarController CarController
	{
		get { return GetComponent<CarController>(); }
	}

	public SoundController SoundController
	{
		get { return GetComponent<SoundController>(); }
	}

	/// <summary>
	/// False holds the car still (TouchScreenCarController keeps its handbrake on).
	/// </summary>
	public bool CanDrive
	{
		get { return canDrive; }
		set
		{
			canDrive = value;
			TouchScreenCarController controller = CarController as TouchScreenCarController;
			if (controller != null)
			{
				controller.canDrive = value;
			}
		}
	}

	public bool Seatbelts { get; set; }

	public bool Wipers
	{
		get { return wipers; }
		set
		{
			wipers = value;
			SetActive(wiperObjects, value);
		}
	}

	public bool LeftBlinkers
	{
		get { return leftBlinkers; }
		set
		{
			leftBlinkers = value;
			blinkTime = 0f;
			SetActive(leftBlinkerLights, value);
		}
	}

	public bool RightBlinkers
	{
		get { return rightBlinkers; }
		set
		{
			rightBlinkers = value;
			blinkTime = 0f;
			SetActive(rightBlinkerLights, value);
		}
	}

	/// <summary>
	/// Signed speed along the car's forward axis from the controller, as a speed (never negative).
	/// </summary>
	public override float Velocity
	{
		get
		{
			CarController controller = CarController;
			return controller != null ? Mathf.Abs(controller.speed) : base.Velocity;
		}
	}

	/// <summary>
	/// Manual reverse (the manual gearbox): reverse and the forward gears change only through a gear change;
	/// otherwise the brake reverses the car from a standstill (the drivetrain's autoReverse) and the forward
	/// gears change by themselves.
	/// </summary>
	public override bool ManualReverse
	{
		get { return !Drivetrain.autoReverse; }
		set
		{
			base.ManualReverse = value;
			Drivetrain.autoReverse = !value;
			Drivetrain.automatic = !value;
		}
	}

	/// <summary>
	/// Scales the controller's steering times: 2 makes the wheel turn in and back twice as slowly.
	/// </summary>
	public override float SteeringSensitivity
	{
		get { return base.SteeringSensitivity; }
		set
		{
			CarController controller = CarController;
			float old = base.SteeringSensitivity;
			if (controller != null && old > 0f && value > 0f)
			{
				float scale = value / old;
				controller.steerTime *= scale;
				controller.steerReleaseTime *= scale;
				controller.veloSteerTime *= scale;
				controller.veloSteerReleaseTime *= scale;
			}
			base.SteeringSensitivity = value;
		}
	}

	void Update()
	{
		if (!leftBlinkers && !rightBlinkers)
		{
			return;
		}
		blinkTime += Time.deltaTime;
		// Lights are on for one interval, off for the next.
		bool lit = Mathf.Repeat(blinkTime, blinkInterval * 2f) < blinkInterval;
		if (leftBlinkers) SetActive(leftBlinkerLights, lit);
		if (rightBlinkers) SetActive(rightBlinkerLights, lit);
	}

	private static void SetActive(GameObject[] objects, bool active)
	{
		if (objects == null)
		{
			return;
		}
		foreach (GameObject go in objects)
		{
			if (go != null) go.SetActive(active);
		}
	}
}
