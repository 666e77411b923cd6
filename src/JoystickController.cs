/*
 * Turns a touch on this object's ObserverCollider (or the mouse, in the editor) into a floating
 * joystick. A touch down sets useJoy and records the finger. Each Update then follows that finger:
 * it anchors the joystick where the touch first lands and eases the pad toward the touch. The
 * pad's offset divided by joystickRange becomes the two axis values written to the
 * AnalogInputHelpers. On release the values drop to zero and the graphics ease back.
 */
using UnityEngine;
using ParkingGame;
using ParkingGame.Gameplay;

public class JoystickController : MonoBehaviour {

	private Vector2 value;
	private AnalogInputHelper[] inputHelpers;
	
	public GameObject joystickPad;
	public GameObject joystickOuterRing;
	public GameObject joystickTotal;
	
	public float joystickRange = 20f;
	public float iPhoneAspectMultiplier = 1.5f;
	public Camera GuiCamera;
	
	private bool _useJoy = false;
	/// <summary>
	/// The setter copies the flag into FlightManager.Instance.joystickIsInUse when that manager
	/// exists, so assign through the property rather than _useJoy.
	/// </summary>
	public bool useJoy
	{
		get 
		{
			return _useJoy;
		}
		set
		{
			_useJoy = value;
			
			if(FlightManager.Instance != null)
			{
				FlightManager.Instance.joystickIsInUse = value;
			}
		}
	}
	
	public bool useMouse = true;
	private bool firstTouch;
	private Vector3 vec = new Vector3();
	private Vector3 vecClamp = new Vector3();
	
	private Vector3 joyDefPos;
	
	private Touch touchJoy;
	
	private int currentTouchFingerId;
	
	private ObserverCollider oc;
	
	void Awake()
	{
		if (PlacementManager.Instance.Cam != null)
		{
			GuiCamera = PlacementManager.Instance.Cam;
		}
		else
		{
			PlacementManager.Instance.CameraLoaded += HandleCameraLoaded;	
		}		
		// Wide screens get a larger range: 1920x1080 gives 1.78 > 1.4, so 20 becomes 30, while
		// 1024x768 gives 1.33 and keeps 20.
		if((float)Screen.width/Screen.height > 1.4f)
		{
			joystickRange *= iPhoneAspectMultiplier;	
		}
		
		oc = GetComponent<ObserverCollider>();
		oc.TouchDown+= HandleTouchDown;
		oc.TouchUp+= HandleTouchUp;
		oc.TouchCancel+= HandleTouchUp;
		
		GameManager.Instance.VehicleLoaded += HandleVehicleLoaded;
		GameManager.Instance.GameFinished += HandleGameFinished;
		
		if(inputHelpers == null)
		{
			this.inputHelpers = new AnalogInputHelper[2];
			this.inputHelpers[0] = this.gameObject.AddComponent<AnalogInputHelper>();
			this.inputHelpers[1] = this.gameObject.AddComponent<AnalogInputHelper>();
			
			this.inputHelpers[0].name = "CyclicUpDown";
			this.inputHelpers[1].name = "CyclicLeftRight";	
		}
		
	}
	
	/// <summary>
	/// Unity runs Awake before OnEnable, so the helpers already exist here, and zeroing them keeps
	/// an old axis value from surviving a disable/enable cycle.
	/// </summary>
	void OnEnable()
	{
		this.inputHelpers[0].SetValue(0f);
		this.inputHelpers[1].SetValue(0f);
	}
	
	void OnDestroy()
	{
		if (GameManager.Instance != null) 
		{
			GameManager.Instance.VehicleLoaded -= HandleVehicleLoaded;
			GameManager.Instance.GameFinished -= HandleGameFinished;
		}
		if (oc != null)
		{
			oc.TouchDown -= HandleTouchDown;
			oc.TouchUp -= HandleTouchUp;
			oc.TouchCancel -= HandleTouchUp;
		}
		PlacementManager.Instance.CameraLoaded -= HandleCameraLoaded;		
	}
	
	void HandleCameraLoaded ()
	{
		GuiCamera = PlacementManager.Instance.Cam;
		PlacementManager.Instance.CameraLoaded -= HandleCameraLoaded;		
	}
	
	void HandleTouchUp (ObserverTouch touch)
	{
		UseJoystick_STOP();
		// -1 matches no fingerId, so no touch is followed until the next touch down records one.
		currentTouchFingerId = -1;
	}
	
	void HandleTouchDown (ObserverTouch touch)
	{
		UseJoystick_START();
		currentTouchFingerId = touch.fingerId;
	}	
	
	void HandleGameFinished()
	{
		currentTouchFingerId = -1;
		useJoy = false;
		enabled = false; 
	}
	void HandleVehicleLoaded()
	{
		enabled = true;
		Reset();
	}
	
	private void Reset()
	{
		joystickOuterRing.transform.localPosition = new Vector3(0,0,1);
		joystickPad.transform.localPosition = Vector3.zero;	
	}
	
	private void UseJoystick_START()
	{
		useJoy = true;
	}
	
	private void UseJoystick_STOP()
	{
		useJoy = false;
		firstTouch = false;
	}
		
	void Update () 
	{
		if(useJoy)
		{
			
			foreach(Touch t in Input.touches)
			{
				if(t.fingerId == currentTouchFingerId)
					touchJoy = t;
			}
			
			if(useMouse)
			{
				if(Application.isEditor)
					vec = GuiCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
				else
					vec = GuiCamera.ScreenToWorldPoint(new Vector3(touchJoy.position.x,touchJoy.position.y,0));
			}
			else
			{
				vec = GuiCamera.ScreenToWorldPoint(new Vector3(touchJoy.position.x,touchJoy.position.y,0));
			}
			
			// The first frame after a touch down anchors the joystick: the touch point becomes
			// joyDefPos and the whole control jumps there, and value is not updated that frame.
			if(!firstTouch)
				{
					firstTouch = true;
					vec.z = transform.position.z;
					joyDefPos = vec;
					joystickTotal.transform.position = vec;
				}
				else
				{
					// The clamp is a square, not a circle: with joyDefPos.x at 0 and a range of
					// 20, a touch at x 35 is held at 20.
					vec.x = Mathf.Clamp(vec.x, joyDefPos.x - joystickRange, joyDefPos.x + joystickRange);
					vec.y = Mathf.Clamp(vec.y, joyDefPos.y - joystickRange, joyDefPos.y + joystickRange);
					
					vec.z = joyDefPos.z;
					
					// The pad eases rather than snaps: at 60 fps the factor is 0.25, so it covers
					// a quarter of the remaining gap each frame.
					joystickPad.transform.position = Vector3.Lerp(joystickPad.transform.position,vec,Time.deltaTime*15f);
					value.x = joystickPad.transform.localPosition.x/joystickRange;
					value.y = joystickPad.transform.localPosition.y/joystickRange;
				}
		}
		else
		{
			value = Vector2.zero;
			if(joystickPad.transform.localPosition != Vector3.zero)
			{
				joystickPad.transform.localPosition = Vector3.Lerp(joystickPad.transform.localPosition, Vector3.zero, Time.deltaTime*10f);
			}
			if(joystickTotal.transform.localPosition != Vector3.zero)
			{
				joystickTotal.transform.localPosition = Vector3.Lerp(joystickTotal.transform.localPosition, Vector3.zero, Time.deltaTime*10f);
			}
		}
		
		this.inputHelpers[0].SetValue(value.y);
		this.inputHelpers[1].SetValue(value.x);
	}
}
