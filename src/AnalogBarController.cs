/*
 * Turns a touch drag on a lever sprite into analog input: vertical mode yields throttle and
 * brakes, horizontal yields steering, and heli yields throttle only. A touch on the
 * ObserverCollider captures a finger id. Each Update follows that finger, clamps the lever's world
 * position to a range measured on the first touch, and maps it to targetValue. UpdateLeverValue
 * eases value toward targetValue, and SetInput pushes it into the AnalogInputHelper components and
 * scales the red and green bar parents. GameManager events drive the life cycle: a vehicle load
 * resets and enables the lever, game end drops the touch and disables it, and the end animation
 * freezes it.
 */
using UnityEngine;
using ParkingGame.Gameplay;
using ex2D;

public class AnalogBarController : MonoBehaviour
{
    public enum AnalogBarControllerType { vertical, horizontal, heli};
    
    public AnalogBarControllerType type;
    public Transform leverTrans, leverTrans_MAX;
    /// <summary>
    /// sensitivity is the per-second rate for easing value toward targetValue; velocityOnBarFactor
    /// turns forward speed into bar scale.
    /// </summary>
    public float sensitivity = 4f, velocityOnBarFactor = 0.15f;
    public Transform barRedParent, barGreenParent;
    /// <summary>
    /// When set, the bars show vehicle speed (vertical, heli) or PlayerInput steer (horizontal)
    /// instead of the lever value, and vertical and heli SetInput leave bar scales alone.
    /// </summary>
    public bool showRigidVelocityOnBars;
    [HideInInspector]
    public Rigidbody rigid;
    /// <summary>
    /// Distance of targetValue from defaultValue below which the lever snaps back to centre and the
    /// input helpers receive zero.
    /// </summary>
    public float deadZone = 0.075f;
    private bool steeringEnabled = true;
    private AnalogInputHelper[] inputHelpers;
    /// <summary>
    /// initialized becomes true on the first touch, once Init has measured the lever range;
    /// rigidIsSet gates the velocity bars.
    /// </summary>
    private bool touchDown, initialized,rigidIsSet;
    private Camera observerCamera;
    private Vector3 leverTargetPos;
    private Vector3 leverDefaultLocalPosition;
    /// <summary>
    /// World-space lever limits along the active axis and their span; they stay zero until Init
    /// runs.
    /// </summary>
    private float clampLeverValueMin, clampLeverValueMax, graduation;
    /// <summary>
    /// -1 means no finger is tracked.
    /// </summary>
    private int currentTouchFingerId;
    /// <summary>
    /// Smoothed output: 0..1 for vertical and heli with 0.5 neutral, -1..1 for horizontal with 0
    /// neutral.
    /// </summary>
    public float value;
    /// <summary>
    /// targetValue is where the lever points this frame; defaultValue is the neutral value set per
    /// type in Awake.
    /// </summary>
    private float targetValue, defaultValue;
    private Vector3 barRedTargetScale, barGreenTargetScale;

    void Awake()
    {
        // Subscribing in Awake means events still arrive while the component is disabled, which
        // HandleVehicleLoaded relies on to re-enable it.
        GameManager.Instance.VehicleLoaded += HandleVehicleLoaded;
        GameManager.Instance.GameFinished += HandleGameFinished;
        GameManager.Instance.EndGameAnimationStarted += HandleAnimationStarted;

        // Save Input Helpers
        switch (type)
        {
            case AnalogBarControllerType.vertical:
                // Vertical mode needs two helpers: index 0 receives forward throttle and index 1
                // receives brakes.
                inputHelpers = new AnalogInputHelper[2];
                for (int i = 0; i < inputHelpers.Length; i++)
                {
                    inputHelpers[i] = gameObject.AddComponent<AnalogInputHelper>();
                }
                inputHelpers[0].name = "Throttle";
                inputHelpers[1].name = "Brakes";
                // Bars start empty along y, so nothing shows until SetInput scales them.
                barRedTargetScale = new Vector3(1f, 0f, 1f);
                barGreenTargetScale = new Vector3(1f, 0f, 1f);
                defaultValue = 0.5f;
                break;

            case AnalogBarControllerType.horizontal:
                inputHelpers = new AnalogInputHelper[1];
                for (int i = 0; i < inputHelpers.Length; i++)
                {
                    inputHelpers[i] = gameObject.AddComponent<AnalogInputHelper>();
                }
                inputHelpers[0].name = "Steer";
                // Horizontal bars grow along x instead.
                barRedTargetScale = new Vector3(0f, 1f, 1f);
                barGreenTargetScale = new Vector3(0f, 1f, 1f);
                defaultValue = 0f;
                break;

            case AnalogBarControllerType.heli:
                inputHelpers = new AnalogInputHelper[1];
                for (int i = 0; i < inputHelpers.Length; i++)
                {
                    inputHelpers[i] = gameObject.AddComponent<AnalogInputHelper>();
                }
                inputHelpers[0].name = "Throttle";
                barRedTargetScale = new Vector3(1f, 0f, 1f);
                barGreenTargetScale = new Vector3(1f, 0f, 1f);
                defaultValue = 0.5f;
                break;
        }

        // Making observer manualy
        ObserverCollider observer = GetComponent<ObserverCollider>();
        observer.TouchDown += OnTouchDown;
        observer.TouchUp += OnTouchUp;
        observer.TouchCancel += OnTouchUp;
        // Converts touch screen positions into world positions for the drag.
        observerCamera = DragObserver.Instance.Cam;
        barRedParent.localScale = barRedTargetScale;
        barGreenParent.localScale = barGreenTargetScale;

    }

    void OnDestroy()
    {
        // Skips unsubscribing when no GameManager instance remains.
        if (GameManager.Instance != null)
        {
            GameManager.Instance.VehicleLoaded -= HandleVehicleLoaded;
            GameManager.Instance.GameFinished -= HandleGameFinished;
            GameManager.Instance.EndGameAnimationStarted -= HandleAnimationStarted;
        }
    }

    void HandleAnimationStarted()
    {
        // Update returns early while this is false, so the lever and value freeze where they are
        // until ResetSlider runs.
        steeringEnabled = false;
    }

    void OnEnable()
    {
        // Re-enabling the component, for example from HandleVehicleLoaded, returns the lever value
        // to neutral.
        ResetSlider();
    }

    void HandleGameFinished()
    {
        // Forgetting the finger and disabling the component stops Update; the velocity bars stay
        // off until a vehicle is loaded again.
        currentTouchFingerId = -1;
        rigidIsSet = false;
        touchDown = false;
        enabled = false;
    }

    void HandleVehicleLoaded()
    {
        // The rest position is known only after Init, so the lever is moved back to it only once a
        // first touch has happened.
        if (initialized)
        {
            leverTrans.localPosition = leverDefaultLocalPosition;
        }
        ResetSlider();
        rigidIsSet = true;
        // rigid feeds the velocity bars from the loaded vehicle; setting enabled may run OnEnable,
        // which resets the slider again.
        rigid = GameManager.Instance.Vehicle.GetComponent<Rigidbody>();
        enabled = true;
        // The rest position and the drag target both take the z of leverTrans_MAX, so the dragged
        // lever stays at that marker's depth while x and y come from touches.
        leverDefaultLocalPosition.z = leverTrans_MAX.localPosition.z;
        leverTargetPos.z = leverTrans_MAX.position.z;
    }

    void ResetSlider()
    {
        // Setting value and targetValue together leaves UpdateLeverValue nothing to ease, and
        // SetInput sends neutral input at once.
        value = defaultValue;
        targetValue = value;
        steeringEnabled = true;
        SetInput();
    }

    /// <summary>
    /// Called from the first touch, so it measures leverTrans wherever it rests at that moment.
    /// </summary>
    void Init()
    {
        initialized = true;
        leverDefaultLocalPosition = leverTrans.localPosition;
        leverTargetPos = leverTrans.position;
        switch (type)
        {
            case AnalogBarControllerType.vertical:
                clampLeverValueMax = leverTrans_MAX.position.y;
                // The lower limit mirrors leverTrans_MAX around the rest position: rest y 0 and
                // max y 2 give min -2 and graduation 4, so rest maps to the middle of the range.
                clampLeverValueMin = leverTargetPos.y - (clampLeverValueMax - leverTargetPos.y);
                break;

            case AnalogBarControllerType.horizontal:
                clampLeverValueMax = leverTrans_MAX.position.x;
                clampLeverValueMin = leverTargetPos.x - (clampLeverValueMax - leverTargetPos.x);
                break;

            case AnalogBarControllerType.heli:
                clampLeverValueMax = leverTrans_MAX.position.y;
                clampLeverValueMin = leverTargetPos.y - (clampLeverValueMax - leverTargetPos.y);
                break;
        }
        
        graduation = clampLeverValueMax - clampLeverValueMin;
    }

    /// <summary>
    /// Normalises the lever position: with min -2 and graduation 4, y 1 gives (1+2)/4 = 0.75 for
    /// vertical, and x 1 gives 0.75*2-1 = 0.5 for horizontal.
    /// </summary>
    void SetTargetValue()
    {
        switch (type)
        {
            case AnalogBarControllerType.vertical:
                targetValue = (leverTargetPos.y - clampLeverValueMin) / graduation;
                break;

            case AnalogBarControllerType.horizontal:
                targetValue = ((leverTargetPos.x - clampLeverValueMin) / graduation) * 2f - 1f;
                break;

            case AnalogBarControllerType.heli:
                targetValue = (leverTargetPos.y - clampLeverValueMin) / graduation;
                break;

        }
    }

    private void OnTouchDown(ObserverTouch touch)
    {
        Debug.Log("TOUCH");

        // Init must run before Update reads the clamp limits for the drag.
        if (!initialized)
        {
            Init();
        }
        touchDown = true;
        // Only this finger moves the lever, so other touches on screen are ignored.
        currentTouchFingerId = touch.fingerId;
    }

    private void OnTouchUp(ObserverTouch touch)
    {
        touchDown = false;
        currentTouchFingerId = -1;
    }

    void Update()
    {
        if (!steeringEnabled) return;

        if (touchDown)
        {
            // Searches the current touches for the tracked finger; if it is not found this frame,
            // the lever keeps its last target.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.touches[i].fingerId == currentTouchFingerId)
                {
                    switch (type)
                    {
                        case AnalogBarControllerType.horizontal:
                            // Only the active axis is taken from the touch; the other coordinates
                            // of leverTargetPos keep their earlier values.
                            leverTargetPos.x = Mathf.Clamp(observerCamera.ScreenToWorldPoint(Input.touches[i].position).x, clampLeverValueMin, clampLeverValueMax);
                            break;
                        case AnalogBarControllerType.vertical:
                            leverTargetPos.y = Mathf.Clamp(observerCamera.ScreenToWorldPoint(Input.touches[i].position).y, clampLeverValueMin, clampLeverValueMax);
                            break;
                        case AnalogBarControllerType.heli:
                            leverTargetPos.y = Mathf.Clamp(observerCamera.ScreenToWorldPoint(Input.touches[i].position).y, clampLeverValueMin, clampLeverValueMax);
                            break;
                    }
                    // Stops at the first matching finger.
                    break;
                }
            }
            leverTrans.position = leverTargetPos;
            SetTargetValue();
            // Stored in a field because SetInput also reads it to zero the helper output.
            isDeadZone = CheckDeadZone();
            if (isDeadZone)
            {
                // Inside the dead zone the lever snaps to the midpoint of its limits, which Init's
                // mirroring makes the rest position; for example, a vertical target of 0.55 is
                // within 0.075 of 0.5 and becomes 0.5.
                switch (type)
                {
                    case AnalogBarControllerType.horizontal:
                        targetValue = 0f;
                        leverTargetPos.x = Mathf.Lerp(clampLeverValueMin, clampLeverValueMax, 0.5f);
                        break;
                    case AnalogBarControllerType.vertical:
                        targetValue = 0.5f;
                        leverTargetPos.y = Mathf.Lerp(clampLeverValueMin, clampLeverValueMax, 0.5f);
                        break;
                    case AnalogBarControllerType.heli:
                        targetValue = 0.5f;
                        leverTargetPos.y = Mathf.Lerp(clampLeverValueMin, clampLeverValueMax, 0.5f);
                        break;
                }
                leverTrans.position = leverTargetPos;
            }
        }
        // Runs even without a touch, so after a release value keeps easing toward the last
        // targetValue.
        UpdateLeverValue();
    }

    void UpdateLeverValue()
    {
        // Moves value by sensitivity*deltaTime of the remaining gap each frame, so 4 * 0.02 covers
        // 8% of it. Once within 0.005, value snaps exactly and SetInput stops being called.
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
        // The `rigid` check also fails when the Rigidbody has been destroyed.
        if (rigidIsSet && showRigidVelocityOnBars && rigid)
        {
            if (type == AnalogBarControllerType.vertical || type == AnalogBarControllerType.heli)
            {
                // Vertical and heli bars show signed forward speed: 5 units/s at factor 0.15 gives
                // 0.75 on the green bar, and moving backward fills the red bar.
                UpdateRigidVelocityOnBars(Vector3.Dot(rigid.velocity, rigid.transform.forward) * velocityOnBarFactor);
            }
            else
            {
                // Horizontal bars mirror the steer value that PlayerInput reports rather than the
                // lever.
                UpdateRigidVelocityOnBars(PlayerInput.Instance.Steer);
            }
        }
    }

    /// <summary>
    /// Last dead-zone result from Update; SetInput also uses it when called from ResetSlider.
    /// </summary>
    bool isDeadZone;
    bool CheckDeadZone()
    {
        // Before Init the range is unknown, so no dead zone applies.
        if (!initialized) return false;
        if (Mathf.Abs(targetValue - defaultValue) < deadZone)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Splits value into helper outputs and, unless the bars show velocity, into bar scales.
    /// </summary>
    void SetInput()
    {
        switch (type)
        {
            case AnalogBarControllerType.vertical:
                 // While no vehicle Rigidbody is set, the velocity bars take BoatController's
                 // Rigidbody when one exists.
                 if (!rigidIsSet && showRigidVelocityOnBars && BoatController.Instance != null)
                {
                    rigidIsSet = true;
                    rigid = BoatController.Instance.GetComponent<Rigidbody>();
                }
                // The lower half drives brakes: value 0.25 gives brakes 1 - 0.5 = 0.5 and throttle
                // 0, and value 0 gives full brakes.
                if (value < 0.5f)
                {
                    if(isDeadZone) {
                        inputHelpers[0].SetValue(0f);
                        inputHelpers[1].SetValue(0f);
                    }
                    else {
                        inputHelpers[0].SetValue(0f);
                        inputHelpers[1].SetValue(1f - value * 2f);
                    }
                    if (!showRigidVelocityOnBars)
                    {
                        barRedTargetScale.y = 1f - value * 2f;
                        barGreenTargetScale.y = 0f;
                        barRedParent.localScale = barRedTargetScale;
                        barGreenParent.localScale = barGreenTargetScale;
                    }
                }
                else
                {
                    if (isDeadZone)
                    {
                        inputHelpers[0].SetValue(0f);
                        inputHelpers[1].SetValue(0f);
                    }
                    else {
                        // The upper half drives throttle: value 0.75 gives (0.75-0.5)*2 = 0.5.
                        inputHelpers[0].SetValue((value - 0.5f) * 2f);
                        inputHelpers[1].SetValue(0f);
                    }
                    if (!showRigidVelocityOnBars)
                    {
                        barRedTargetScale.y = 0f;
                        barGreenTargetScale.y = (value - 0.5f) * 2f;
                        barRedParent.localScale = barRedTargetScale;
                        barGreenParent.localScale = barGreenTargetScale;
                    }
                }
                break;
            case AnalogBarControllerType.horizontal:
                // Steering passes value through in -1..1; negative values fill the red bar and
                // positive values the green, so -0.4 gives red scale 0.4.
                if (isDeadZone)
                {
                    inputHelpers[0].SetValue(0f);
                }
                else {
                    inputHelpers[0].SetValue(value);
                }
                if (value < 0f)
                {
                    barGreenTargetScale.x = 0f;
                    barRedTargetScale.x = -value;
                }
                else
                {
                    barGreenTargetScale.x = value;
                    barRedTargetScale.x = 0f;
                }
                barRedParent.localScale = barRedTargetScale;
                barGreenParent.localScale = barGreenTargetScale;
                break;
            case AnalogBarControllerType.heli:
                if (!rigidIsSet && showRigidVelocityOnBars && BoatController.Instance != null)
                {
                    rigidIsSet = true;
                    rigid = BoatController.Instance.GetComponent<Rigidbody>();
                }
                // Heli has only a throttle helper, so the lower half sends 0 while the red bar
                // still shows 1 - value*2.
                if (value < 0.5f)
                {
                    if (isDeadZone)
                    {
                        inputHelpers[0].SetValue(0f);
                    }
                    else
                    {
                        inputHelpers[0].SetValue(0f);
                    }
                    if (!showRigidVelocityOnBars)
                    {
                        barRedTargetScale.y = 1f - value * 2f;
                        barGreenTargetScale.y = 0f;
                        barRedParent.localScale = barRedTargetScale;
                        barGreenParent.localScale = barGreenTargetScale;
                    }
                }
                else
                {
                    if (isDeadZone)
                    {
                        inputHelpers[0].SetValue(0f);
                    }
                    else
                    {
                        inputHelpers[0].SetValue((value - 0.5f) * 2f);
                    }
                    if (!showRigidVelocityOnBars)
                    {
                        barRedTargetScale.y = 0f;
                        barGreenTargetScale.y = (value - 0.5f) * 2f;
                        barRedParent.localScale = barRedTargetScale;
                        barGreenParent.localScale = barGreenTargetScale;
                    }
                }
                break;
        }
    }

    void UpdateRigidVelocityOnBars(float value)
    {
        // Clamping keeps bar scales within full length; horizontal splits the sign across x, the
        // other types across y.
        value = Mathf.Clamp(value, -1f, 1f);
        if (type == AnalogBarControllerType.horizontal)
        {
            barRedTargetScale.x = Mathf.Max(-value, 0f);
            barGreenTargetScale.x = Mathf.Max(value, 0f);
        }
        else if (value < 0f)
        {
            barRedTargetScale.y = -value;
            barGreenTargetScale.y = 0f;

        }
        else
        {
            barRedTargetScale.y = 0f;
            barGreenTargetScale.y = value;
        }
        barRedParent.localScale = barRedTargetScale;
        barGreenParent.localScale = barGreenTargetScale;
    }
}
