/*
 * Turns a touch or mouse drag on an on-screen joystick into two axis values, pushed each frame
 * into AnalogInputHelper components named CyclicUpDown and CyclicLeftRight. Touch down and up
 * events from the ObserverCollider toggle useJoy, whose setter mirrors the state into
 * FlightManager. While active, Update reads the tracked finger's position (or the mouse in the
 * editor) in GUI-camera world space. The first frame anchors the joystick there unless lockJoy is
 * set. Later frames clamp the point around that anchor, lerp the pad toward it and scale its local
 * offset by joystickRange. When inactive, the outputs are zero and the visuals ease back to rest.
 */
using UnityEngine;

public class FlightJoystick : MonoBehaviour {
	[HideInInspector]
	public bool isInvert;
	public GameObject joystickPad;
	public GameObject joystickOuterRing;
	
	public bool useMouse = true;
	public bool useKeyboard = true;
	public GameObject joystickTotal;
	
	public int joystickSensivity = 20;
	public float joystickRange = 20f;
	public float iPhoneAspectMultiplier = 1.5f;
	
	/// <summary>
	/// The setter writes through to FlightManager.joystickIsInUse only when a FlightManager
	/// instance exists.
	/// </summary>
	private  bool useJoy {
		get { return _useJoy; }
		set { _useJoy = value;
            if (FlightManager.Instance != null)
            {
                FlightManager.Instance.joystickIsInUse = value;
            }
		}
	}

	public bool lockJoy = false;
	private  bool firstTouch = false;
    /// <summary>
    /// Colours for the idle state, the pressed pad and the pressed outer ring.
    /// </summary>
    Color col_halfAlpha = new Color(1,1,1,.35f);
	Color col_fullAlpha2 = new Color(1,1,1,.75f);
    Color col_fullAlpha1 = new Color(1,1,1,.55f);
	private bool _useJoy;
	bool isInit = false;
	/// <summary>
	/// A value of -1 means no finger is tracked.
	/// </summary>
	private int currentTouchFingerId;
	
	void OnDestroy()
	{
		oc.TouchDown -= HandleTouchDown;
		oc.TouchUp -= HandleTouchUp;
	}
	
	void Start() {
        GuiCamera = DragObserver.Instance.Cam;
		// Wide screens get a larger range; for example, at 16:9 (about 1.78), a range of 20
		// becomes 30 with the default multiplier.
		if ((float)Screen.width/Screen.height >1.4f) {
			joystickRange *= iPhoneAspectMultiplier;
		}
		oc = GetComponent<ObserverCollider>();
		oc.TouchDown += HandleTouchDown;
		oc.TouchUp += HandleTouchUp;
		
		FlightManager.Instance.InvertInput += HandleInvertInput;		
		
		// The two helper components are created only once, and their names identify the axes.
		if(inputHelpers == null) {
			inputHelpers = new AnalogInputHelper[2];
			inputHelpers[0] = gameObject.AddComponent<AnalogInputHelper>();
			inputHelpers[1] = gameObject.AddComponent<AnalogInputHelper>();
			inputHelpers[0].name = "CyclicUpDown";
			inputHelpers[1].name = "CyclicLeftRight";
		}
		exDpad = joystickPad.GetComponent<exSprite>();
		exOuter = joystickOuterRing.GetComponent<exSprite>();
		
		PadVisualEffect(false);
		isInit = true;
	}

	void HandleInvertInput(bool invert)
	{
		isInvert = invert;
	}
		
	/// <summary>
	/// Ends any drag in progress; the bool argument is ignored.
	/// </summary>
	void HandleShouldGameEnd(bool obj)
	{
		FinishAction();
	}

	void PadVisualEffect(bool fullAlpha) {
		if(fullAlpha) {
			exDpad.color = col_fullAlpha2;
			exOuter.color = col_fullAlpha1;
		}else {
			exDpad.color = col_halfAlpha;
			exOuter.color = col_halfAlpha;
		}
	}

	void HandleRespawnAirplane ()
	{
        UseJoystick_STOP();
        currentTouchFingerId = -1;
	}
	/// <summary>
	/// Outputs are zeroed on re-enable, but only after Start has created the helpers.
	/// </summary>
	void OnEnable() {
		if(isInit) {
			inputHelpers[0].SetValue(0);
			inputHelpers[1].SetValue(0);
		}
	}

	void HandleTouchUp (ObserverTouch touch)
	{
		PadVisualEffect(false);
		UseJoystick_STOP();
		
		currentTouchFingerId = -1;
	}

	void HandleTouchDown (ObserverTouch touch)
	{
        PadVisualEffect(true);
		UseJoystick_START();
		currentTouchFingerId = touch.fingerId;
	}

	private void FinishAction()
	{
		useJoy = false;
		PadVisualEffect(false);
		UseJoystick_STOP();
		currentTouchFingerId = -1;
	}

	void HandleGameFinished ()
	{
		FinishAction();
	}

    void HandleVehicleLoaded ()
	{
		enabled = true;
		ResetJoy();
		// A locked joystick keeps its own position as the anchor and gets a 26×26 collider.
		if(lockJoy) {
			joyDefPos = gameObject.transform.position;
			gameObject.GetComponent<BoxCollider>().size = new Vector3(26,26,1);
		}
	}

	private void ResetJoy() {
		joystickOuterRing.transform.localPosition = new Vector3(0,0,1);
		joystickPad.transform.localPosition = Vector3.zero;
	}

    private void UseJoystick_START()
	{
		useJoy = true;
	}

	/// <summary>
	/// Clearing firstTouch makes the next drag re-anchor the joystick.
	/// </summary>
	private void UseJoystick_STOP()
	{
		useJoy = false;
		firstTouch = false;
	}


	Vector2 value;
	Vector3 vec;
	Vector3 vecClamp;
	Vector3 joyDefPos;
	
	Camera GuiCamera;
	Touch touchJoy;
	ObserverCollider oc;
	AnalogInputHelper[] inputHelpers;
	
		
	exSprite exDpad;
	exSprite exOuter;
	void Update () {
		if(useJoy) {
			Touch[] touches = Input.touches;
			foreach(Touch t in touches) {
				// If no touch matches, touchJoy keeps the value from the previous frame.
				if(t.fingerId == currentTouchFingerId)
					touchJoy = t;
			}
			
			if(useMouse) {				
				if(Application.isEditor) {
					vec = GuiCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
				} else {					
					vec = GuiCamera.ScreenToWorldPoint(new Vector3(touchJoy.position.x,touchJoy.position.y,0));
				}
			}else {
				vec = GuiCamera.ScreenToWorldPoint(new Vector3(touchJoy.position.x,touchJoy.position.y,0));
			}
			// The first active frame only places the anchor and produces no new axis value.
			if(!firstTouch) {			
				firstTouch = true;				
				if(!lockJoy) {
					vec.z = transform.position.z;
					joyDefPos = vec;
					joystickTotal.transform.position = vec;
				}
			}else {
				// For example, with the anchor at x 0 and range 20, a point at x 35 is clamped to
				// 20.
				vec.x = Mathf.Clamp(vec.x,joyDefPos.x-joystickRange, joyDefPos.x+joystickRange);
				vec.y = Mathf.Clamp(vec.y,joyDefPos.y-joystickRange, joyDefPos.y+joystickRange);
				vec.z = joyDefPos.z;
				joystickPad.transform.position = Vector3.Lerp(joystickPad.transform.position,vec,Time.deltaTime*joystickSensivity);
				
				// For example, a local pad x of 10 with range 20 gives 0.5.
				value.x = joystickPad.transform.localPosition.x/joystickRange;
				// Inversion flips only the vertical axis.
				if(isInvert) {					
					value.y = (joystickPad.transform.localPosition.y/joystickRange)*-1;
				}else{					
					value.y = joystickPad.transform.localPosition.y/joystickRange;
				}
			}
		} else {
			// When idle, the pad and base lerp back to zero at a rate of ten times deltaTime.
			value = Vector2.zero;
			if(joystickPad.transform.localPosition!= Vector3.zero)
				joystickPad.transform.localPosition = Vector3.Lerp(joystickPad.transform.localPosition, Vector3.zero, Time.deltaTime*10);
			
			if(joystickTotal.transform.localPosition!= Vector3.zero)
				joystickTotal.transform.localPosition = Vector3.Lerp(joystickTotal.transform.localPosition, Vector3.zero, Time.deltaTime*10);
		}

		// Vertical goes to helper 0 (CyclicUpDown) and horizontal to helper 1 (CyclicLeftRight).
		inputHelpers[0].SetValue(value.y);
		inputHelpers[1].SetValue(value.x);
	}
}
