/*
 * Drives a touch-dragged throttle lever. Its local y, between its starting position and the
 * leverTrans_MAX marker, maps to a target value from 0 to 1. A touch on the ObserverCollider
 * records the finger and its offset from the lever. Update then follows that finger with a
 * smoothed, clamped lever position, and UpdateLeverValue eases the output toward the target and
 * pushes it each frame to an AnalogInputHelper named Throttle. A green bar is scaled by the
 * airplane's speed relative to its maximum, and game and flight events reset the lever, set it to
 * full or zero for a load, or disable the component.
 */
using UnityEngine;
using AnimationContainers;

public class ThrottleController : MonoBehaviour
{
	public float sensitivity = 4f;
	public Transform leverTrans;
	public Transform leverTrans_MAX;
	public Transform barGreenParent;
	private AnalogInputHelper[] inputHelpers;
	private bool touchDown;
	private bool initialized;
	private bool keyPressed;
	private Camera observerCamera;
	private Vector3 leverTargetPos;
	private Vector3 leverDefaultLocalPosition;
	private int currentTouchFingerId;

	private float clampLeverValueMin;
	private float clampLeverValueMax;
	private float graduation;
	private float value;

	private float defaultValue;

	private float touchDownPos;
	private float touchUpPos;
	private float targetValue;
	private Vector3 barGreenTargetScale = Vector3.zero;
	public float velocityOnBarFactor = 0.15f;

	private bool isDeadZone;
	public float deadZone = 0.075f;

	private float diffPos;

	/// <summary>
	/// Hooks touch events on the required ObserverCollider. Init runs here so the clamp limits
	/// exist before any touch, and it captures the lever's rest position, which the rest of the
	/// class treats as zero throttle.
	/// </summary>
	void Awake()
	{
		inputHelpers = new AnalogInputHelper[1];
		inputHelpers[0] = gameObject.AddComponent<AnalogInputHelper>();
		inputHelpers[0].name = "Throttle";
		barGreenTargetScale = new Vector3(1, 0f, 1);

		ObserverCollider observerCollider = GetComponent<ObserverCollider>();
		observerCollider.TouchDown += OnTouchDown;
		observerCollider.TouchUp += OnTouchUp;
		observerCamera = DragObserver.Instance.Cam;

		barGreenParent.localScale = barGreenTargetScale;


		if (!initialized)
		{
			Init();
		}



		if (currentTouchFingerId < 0)
		{
			currentTouchFingerId = -1;
		}

	}

	/// <summary>
	/// Each unsubscribe is guarded because either manager may already be gone when this component
	/// is destroyed.
	/// </summary>
	void OnDestroy()
	{
		if (FlightManager.Instance != null)
		{
			FlightManager.Instance.BreakButtonPressedEvent -= HandleBreakButtonPressedEvent;
			FlightManager.Instance.SetThrottleValEvent -= HandleSetThrottleValEvent;
		}

		if (ParkingGame.Gameplay.GameManager.Instance != null)
		{
			ParkingGame.Gameplay.GameManager.Instance.GameRestart -= HandleGameRestart;
			ParkingGame.Gameplay.GameManager.Instance.GameFinished -= HandleGameFinished;
			ParkingGame.Gameplay.GameManager.Instance.VehicleLoaded -= HandleVehicleLoaded;
			ParkingGame.Gameplay.GameManager.Instance.EndGameAnimationStarted -= HandleEndGameAnimationStarted;
		}
	}

	void Start()
	{
		if (FlightManager.Instance != null)
		{
			FlightManager.Instance.BreakButtonPressedEvent += HandleBreakButtonPressedEvent;
			FlightManager.Instance.SetThrottleValEvent += HandleSetThrottleValEvent;
		}
		ParkingGame.Gameplay.GameManager.Instance.GameFinished += HandleGameFinished;
		ParkingGame.Gameplay.GameManager.Instance.GameRestart += HandleGameRestart;
		ParkingGame.Gameplay.GameManager.Instance.EndGameAnimationStarted += HandleEndGameAnimationStarted;
		ParkingGame.Gameplay.GameManager.Instance.VehicleLoaded += HandleVehicleLoaded;


		if (touchDownPos < 0)
		{
			touchDownPos = 0;
		}
	}

	void HandleVehicleLoaded()
	{
		enabled = true;
	}

	/// <summary>
	/// Disabling stops Update until HandleVehicleLoaded or HandleSetThrottleValEvent enables the
	/// component again. Clearing the finger id and touchDown ends any drag in progress.
	/// </summary>
	void HandleEndGameAnimationStarted()
	{
		ResetSlider();
		currentTouchFingerId = -1;
		touchDown = false;
		enabled = false;
	}

	void HandleGameRestart()
	{
		SetZeroVal();
		ResetSlider();
		currentTouchFingerId = -1;
		touchDown = false;

	}

	/// <summary>
	/// SetZeroVal moves value only one easing step, so zero is also pushed straight to the helper.
	/// </summary>
	void HandleRespawnAirplane()
	{
		touchDown = false;
		currentTouchFingerId = -1;
		SetZeroVal();
		inputHelpers[0].SetValue(0);
	}

	void HandleBreakButtonPressedEvent(bool isTouchDown)
	{
		SetZeroVal();
	}

	void SetZeroVal()
	{
		leverTargetPos.y = clampLeverValueMin;
		leverTrans.localPosition = leverDefaultLocalPosition;
		SetTargetValue();
		UpdateLeverValue();
	}

	void HandleGameFinished()
	{
		ResetSlider();
		currentTouchFingerId = -1;
		touchDown = false;
		enabled = false;
	}

	/// <summary>
	/// ResetSlider runs first and is overwritten once initialized. A load in the air puts value and
	/// target at 1, with the lever 5 units below the MAX marker; otherwise both go to 0 on the rest
	/// position, with no easing in either case. The z of both lever positions is then copied from
	/// the MAX marker.
	/// </summary>
	void HandleSetThrottleValEvent(float val, bool loadInAir)
	{
		ResetSlider();
		if (initialized)
		{
			if (loadInAir)
			{
				value = 1;
				targetValue = 1;
				leverTrans.localPosition = leverTrans_MAX.localPosition - new Vector3(0, 5f, 0);
			}
			else
			{
				value = 0;
				targetValue = 0;
				leverTrans.localPosition = leverDefaultLocalPosition;
			}

			leverTargetPos = leverTrans.localPosition;

		}
		enabled = true;
		leverDefaultLocalPosition.z = leverTrans_MAX.localPosition.z;
		leverTargetPos.z = leverTrans_MAX.localPosition.z;
	}

	void ResetSlider()
	{
		value = defaultValue;
		targetValue = value;
		SetInput();
	}

	/// <summary>
	/// graduation is the lever's travel. Example: a min y of 0 and a max y of 50 give 50, and a
	/// lever at y 25 then yields a target value of 0.5 in SetTargetValue.
	/// </summary>
	void Init()
	{
		initialized = true;
		leverDefaultLocalPosition = leverTrans.localPosition;
		leverTargetPos = leverTrans.localPosition;
		clampLeverValueMax = leverTrans_MAX.localPosition.y;
		clampLeverValueMin = leverTrans.localPosition.y;
		graduation = clampLeverValueMax - clampLeverValueMin;
	}

	void SetTargetValue()
	{
		targetValue = (leverTargetPos.y - clampLeverValueMin) / graduation;
	}

	void OnTouchDown(ObserverTouch touch)
	{
		if (!initialized)
		{
			Init();
		}
		currentTouchFingerId = touch.fingerId;
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.touches[i].fingerId == currentTouchFingerId)
			{
				touchDownPos = observerCamera.ScreenToWorldPoint(Input.touches[i].position).y;
			}
		}
		// Keeps the offset between finger and lever so grabbing the lever off-centre does not make
		// it jump. Example: a finger at 30 and a lever at 20 give 10, so moving the finger to 35
		// aims the lever at 25.
		diffPos = touchDownPos - leverTargetPos.y;
		touchDown = true;
	}

	void OnTouchUp(ObserverTouch touch)
	{
		touchDown = false;
		currentTouchFingerId = -1;
	}

	void Update()
	{
		if (touchDown)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.touches[i].fingerId == currentTouchFingerId)
				{
					touchDownPos = observerCamera.ScreenToWorldPoint(Input.touches[i].position).y;
				}
			}
			// Clamping keeps the lever between rest and MAX, so targetValue stays within 0 to 1.
			// The lerp factor of 5 times deltaTime, about 0.08 at 60 frames per second, makes the
			// lever trail the finger smoothly.
			leverTargetPos.y = Mathf.Lerp(leverTargetPos.y, Mathf.Clamp(touchDownPos - diffPos, clampLeverValueMin, clampLeverValueMax), Time.deltaTime * 5f);
			leverTrans.localPosition = leverTargetPos;
			SetTargetValue();
		}

		UpdateLeverValue();

		if (FlightManager.Instance != null)
		{
			barGreenTargetScale.y = FlightManager.Instance.airplane_speedRelativeToMax;
			barGreenParent.localScale = barGreenTargetScale;
		}
	}

	/// <summary>
	/// Eases value toward targetValue and snaps to it once within 0.005, which avoids endless tiny
	/// steps. Example: value 0.5, target 1, sensitivity 4 and deltaTime 0.02 give a factor of 0.08
	/// and a new value of 0.54.
	/// </summary>
	void UpdateLeverValue()
	{

		SetInput();
		if (Mathf.Abs(value - targetValue) > 0.005f)
		{
			value = Mathf.Lerp(value, targetValue, sensitivity * Time.deltaTime);
			SetInput();
		}
		else if (value != targetValue)
		{
			value = targetValue;
			SetInput();
		}
	}

	/// <summary>
	/// Returns false before Init. Otherwise it is true when the target lies within deadZone of
	/// defaultValue, e.g. deadZone 0.075, default 0 and target 0.05.
	/// </summary>
	private bool CheckDeadZone()
	{
		if (!initialized)
		{
			return false;
		}
		if (Mathf.Abs(targetValue - defaultValue) < deadZone)
		{
			return true;
		}
		else
			return false;
	}

	void SetInput()
	{
		inputHelpers[0].SetValue(value);
	}

}
