/*
 * Flies a player airplane with a Rigidbody, using throttle and either button or tilt input. It
 * reads input into axes stored on FlightManager, then turns them into torques or direct rotation
 * according to the chosen flight model. It also runs a ground mode for taxiing and takeoff, and it
 * eases a thrust value toward a throttle-based target at a rate chosen by the current
 * AirplaneState. Each physics step keeps the velocity pointed along the nose. Collisions count
 * wheel contacts on landing surfaces, or hide and freeze the plane when the impact is not a
 * landing. GameManager and WaypointManager events steer the compass target and the start and
 * finish, and AnotherGo_airplane, the FixedUpdate respawn branch and GoAfterRespawn carry out a
 * respawn in that order.
 */
using ParkingGame.Gameplay;
using ParkingGame.Waypoints;
using UnityEngine;


public class FlightSimulator : Vehicle
{
    /// <summary>
    /// Set from wheel contact counts at the start of each unfrozen, non-respawning step, and
    /// directly by the respawn methods. It selects the ground or air branch of FixedUpdate.
    /// </summary>
    [HideInInspector]
    public bool planeIsOnLand;
    public bool freeRotation;
    public bool airplaneHaveASingleBackWheel;
    public bool limitLandingSpeed = true;
    /// <summary>
    /// Upper bound on speedRelativeToMax at which a wheel-to-landing-area contact counts as
    /// touching down rather than as a crash.
    /// </summary>
    public float maxLandingSpeed = 0.6f;
    public int maxRollRotationAngle = 90;
    public int maxPitchRotationAngle = 90;
    /// <summary>
    /// Scaled by 500000 in Start to give speedMultiplierTemp, the thrust value that matches full
    /// throttle.
    /// </summary>
    public float speedMultiplier = 1;
    public float takeOffStrength = 1;

    public float yawRotationSpeed = 1;
    public float pitchAxisSpeedPRO = 2;
    public float rollAxisSpeedPRO = 2;
    /// <summary>
    /// Forward force used only while a level that starts in the air waits to begin. It eases toward
    /// 0.6 of speedMultiplierTemp.
    /// </summary>
    private float tempForce = 1;
    /// <summary>
    /// Threshold on speedRelativeToMax (0 to about 1) above which the plane may pitch up on the
    /// ground and get stronger ground steering.
    /// </summary>
    private float takeoffSpeed = 0.4f;
    /// <summary>
    /// One reused instance that GetAirplaneData refills and returns on each read.
    /// </summary>
    private AirplaneData getAirplaneData = new AirplaneData();
    /// <summary>
    /// Backed by FlightManager, so other code that reads FlightManager sees the same roll and yaw
    /// input this class writes each step.
    /// </summary>
    private float axisHorizontal
    {
        get
        {
            return FlightManager.Instance.axisHorizontal;
        }
        set
        {
            FlightManager.Instance.axisHorizontal = value;
        }
    }
    /// <summary>
    /// Also stored on FlightManager. Ground and takeoff logic treat a negative value as the
    /// pitch-up direction.
    /// </summary>
    private float axisVertical
    {
        get
        {
            return FlightManager.Instance.axisVertical;
        }
        set
        {
            FlightManager.Instance.axisVertical = value;
        }
    }

    /// <summary>
    /// Layers the downward altitude ray may hit. Anything outside them is ignored, so over nothing
    /// the altitude reads 0.
    /// </summary>
    public LayerMask altitudeCheckLayers;

    public PropellerSound propellerSound;
    /// <summary>
    /// Origin of the altitude ray. Its local height is subtracted from the hit distance so that
    /// altitude is measured from the plane's base.
    /// </summary>
    public GameObject rayPoint;
    [HideInInspector]
    public bool levelStartInAir;
    [HideInInspector]
    public bool isRespawing;

    public GameObject airplaneVisualModel;                      //airplane model visual

    private bool waypointsVisitedAll = false;
    /// <summary>
    /// Decides whether player input drives rotation in the air. When false, the plane levels
    /// itself.
    /// </summary>
    private bool useJoy = false;
    private bool isGameFinished = false;
    private bool isGameStarted;
    private bool landingGearHidden;
    private bool isBreaking;
    private bool wingTrails;
    /// <summary>
    /// Set when the visual model is hidden. FixedUpdate then keeps the plane at freezePosition and
    /// freezeRotation.
    /// </summary>
    private bool freezeAirplane = false;
    private bool _wheelsCheck;
    private bool _roadCheck;
    private bool onLandRespawn;

    private RaycastHit hit;

    private int saveCount = 0;                              //save count
    /// <summary>
    /// Written by collision callbacks and reset to 0 whenever altitude exceeds 1. Three or more
    /// contacts, or two, mark the plane as on land.
    /// </summary>
    private int numOfWheelsOnLand = 0;
    private int numOfWaypoints = 0;
    /// <summary>
    /// Compared with the other object's layer index, not with a mask, in OnCollisionStay and
    /// OnCollisionExit.
    /// </summary>
    private const int roadLayer = 9;
    private float dt;                                       //delta time
    private float speedTo;
    /// <summary>
    /// Current forward thrust magnitude. It eases toward speedTo at the rate time1, and
    /// speedRelativeToMax is it divided by speedMultiplierTemp.
    /// </summary>
    private float relativeSpeed;
    private float throttleVal = 0;
    [HideInInspector]
    public float speedRelativeToMax = 0;

    [HideInInspector]
    public float altitude;                                  //airplane altitude
    [HideInInspector]
    public float distanceFromToLandingPlace;

    private float vRot;
    private float hRot;
    private float vChange;
    private float time1;
    private float speedMultiplierTemp;
    /// <summary>
    /// Bank angle folded into 0 to 180 regardless of side: a roll euler of 350 gives 10, and one of
    /// 30 gives 30.
    /// </summary>
    private float rollRotCheck;
    private float rollRotCheckTemp;
    /// <summary>
    /// Ground yaw in degrees applied per physics step, kept within ±0.25.
    /// </summary>
    private float turnVal;

    private Vector3 airportEndPos;
    private Vector3 moveRay;
    private Vector3 dirVector;
    private Vector3 forceAirPlane;
    private Vector3 rot_arrow_north;
    private Vector3 rot_arrow_compass;
    private Vector3 rot_speedMeter;
    private Vector3 startPosition_airplane;
    private Vector3 accel;
    private Vector3 vecVelocity;
    /// <summary>
    /// Relative pitch and roll torque in pro mode and for takeoff pitch. The casual modes mostly
    /// let it decay to zero.
    /// </summary>
    private Vector3 torque;
    /// <summary>
    /// World-space yaw torque derived from bank angle. It turns the plane while banked in every air
    /// mode.
    /// </summary>
    private Vector3 torque2;

    [HideInInspector]
    public SteeringType steeringType;

    private Vector3 currRot;
    private Vector3 freezePosition;
    [HideInInspector]
    public Vector3 respPos;
    /// <summary>
    /// Compass target. It starts at the plane's own position, then follows waypoints (raised 20
    /// units) and finally the landing marker.
    /// </summary>
    private Vector3 targetWaypoint;
    /// <summary>
    /// Vertical acceleration eased in the air: downward when slow, upward near the ground.
    /// </summary>
    private Vector3 additionalForce;
    private Vector3 onLandForce;

    private Quaternion rotateTo;
    private Quaternion rotToLocal;
    private Quaternion startRotation_airplane;             //start rotation of airplane
    private Quaternion freezeRotation;
    [HideInInspector]
    public Quaternion respRot;

    private GameObject thisAirplane;                       //game object of airplane
    private GameObject arrow_north;
    private GameObject arrow_compass_rot_bone;
    private GameObject arrow_speedMeter;
    [HideInInspector]
    public Transform thisTrans;                             //transform of airplane
    [HideInInspector]
    public Rigidbody thisRigid;
    private Camera airplaneCamera;
    
    private exSpriteFont distanceIndicator;
    private exSpriteFont altitudeIndicator;
    private AirplaneState gameState;
    private JoystickYaxeMove joystickYaxeMove;

    private float _steeringSensitivity;

    /// <summary>
    /// The getter returns the setter's input raised to the 8th power, while base receives the raw
    /// value. Flight code divides lerp rates by this value, so 0.9 gives about 0.43 and roughly
    /// doubles responsiveness, and 1.1 gives about 2.14 and roughly halves it.
    /// </summary>
    public override float SteeringSensitivity
    {
        get
        {
            return _steeringSensitivity;
        }

        set
        {
            Debug.Log("------------ set va; " + value);
            base.SteeringSensitivity = value;
            _steeringSensitivity = Mathf.Pow(value, 8);
        }
    }

    #region LifeCycle

    /// <summary>
    /// Unsubscribes from the same events Start subscribed to. Each manager is null-checked because
    /// it may already be destroyed at teardown.
    /// </summary>
    private void OnDestroy()
    {
        if(SteeringButtonsControll.Instance != null)
        {
            SteeringButtonsControll.Instance.SteeringTypeChanged -= HandleSteeringTypeChanged;
        }
        
        if (GameManager.Instance != null)
        {
            GameManager.Instance.GameStarted -= HandleGameStarted;
            GameManager.Instance.GameFinished -= HandleGameFinished;
        }
        if (WaypointManager.Instance != null)
        {
            WaypointManager.Instance.WaypointVisited -= HandleWaypointVisited;
        }
    }

    void Start()
    {
        // Needs FlightManager, SteeringButtonsControll, WaypointManager, GameManager and
        // SteeringOptionsManager instances to already exist. The event handlers are attached here
        // before any state they touch is read.
        airplaneCamera = FlightManager.Instance.CarCamera;
        FlightManager.Instance.flightSim = this;

        SteeringButtonsControll.Instance.SteeringTypeChanged += HandleSteeringTypeChanged;

        WaypointManager.Instance.WaypointVisited += HandleWaypointVisited;
        GameManager.Instance.GameFinished += HandleGameFinished;
        GameManager.Instance.GameStarted += HandleGameStarted;
        torque = Vector3.zero;
        torque2 = Vector3.zero;
        thisAirplane = this.gameObject;                             //find airplane object
        thisTrans = transform;                                      //create transform component
        thisRigid = GetComponent<Rigidbody>();                      //create rigidbody component
        // With speedMultiplier 1 this is 500000, the thrust for full throttle that the speed and
        // gauge maths scale against.
        speedMultiplierTemp = speedMultiplier * 500000;             //set multiplier

        // An altitude over 10 at load means an in-air start. FixedUpdate then pushes the plane
        // forward and holds its rotation until the game starts.
        if (this.Altitude > 10)                                     //if airplane is in the air, flag levelStartInAir will be true
        {
            gameState = AirplaneState.inAirSpeedUp;
            levelStartInAir = true;
        }
        else
        {
            gameState = AirplaneState.onLandRespawnSpeedUp;
        }

        // Points the compass at the plane itself until the first GameStarted or WaypointVisited
        // event gives a real target.
        targetWaypoint = thisTrans.position;

        // Reads GetAirplaneData at this moment, so the saved position is targetWaypoint, which
        // still equals the spawn position here.
        FlightManager.Instance.SaveAirplaneData(GetAirplaneData);

        // Applies the current steering option once, because the event only reports later changes.
        HandleSteeringTypeChanged(SteeringOptionsManager.Instance.CurrentType);

        arrow_north = FlightManager.Instance.arrow_north;
        arrow_compass_rot_bone  = FlightManager.Instance.arrow_compass_rot_bone;
        arrow_speedMeter = FlightManager.Instance.arrow_speedMeter;

        propellerSound.sound.loop = true;
        propellerSound.sound.Play();

        // The respawn position and rotation used while no waypoint has been visited yet.
        startPosition_airplane = thisTrans.position;
        startRotation_airplane = thisTrans.rotation;
    }

    #endregion

    #region Airplane visual 

    /// <summary>
    /// Hiding the model also freezes the plane at its current pose and silences the propeller.
    /// Showing it unfreezes the plane and restarts the sound.
    /// </summary>
    public void ManageAirplaneVisual(bool enable)
    {
        airplaneVisualModel.SetActive(enable);
        freezeAirplane = !enable;

        if (!enable)
        {
            freezePosition = thisTrans.position;
            freezeRotation = thisTrans.rotation;
            
            propellerSound.sound.Stop();
        }
        else
        {
            propellerSound.sound.Play();
        }
    }

    #endregion

    #region Event Handlers

    void HandleGameFinished()
    {
        isGameFinished = true;
    }

    void HandleWaypointVisited(Waypoint arg1, bool arg2)
    {
        // Once every waypoint is visited, the compass aims at the landing marker and landing then
        // finishes the level. Until then it aims 20 units above the active waypoint's visual.
        if (WaypointManager.Instance.VisitedAll)
        {
            targetWaypoint = FlightManager.Instance.landingPlaceMarker.transform.position;
            waypointsVisitedAll = true;
        }
        else
        {
            targetWaypoint = WaypointManager.Instance.ActiveWaypoint.waypointVisualInstance.transform.position;
            targetWaypoint.y += 20;
        }
    }

    void HandleBreakButtonPressedEvent(bool touchDown)
    {
        isBreaking = touchDown;
    }

    /// <summary>
    /// Clearing levelStartInAir stops the held-rotation pre-start push. The target becomes the
    /// active waypoint's own transform, without the 20-unit raise.
    /// </summary>
    void HandleGameStarted()
    {
        levelStartInAir = false;
        isGameStarted = true;

        targetWaypoint = WaypointManager.Instance.ActiveWaypoint.transform.position;
    }

    //=== set steering type for airplane flying ===
    void HandleSteeringTypeChanged(int obj)
    {
        // Only options 1 and 2 map to a steering type. Any other value leaves steeringType
        // unchanged.
        switch (obj)
        {
            case 0:
                break;
            case 1:
                steeringType = SteeringType.buttons;
                break;
            case 2:
                steeringType = SteeringType.tilt;
                break;
        }
    }
    #endregion

    #region FixedUpdate
    void FixedUpdate()
    {
        // While frozen or paused, the pose is forced back to the last stored one every step and
        // nothing else runs, including thrust and input.
        if (freezeAirplane || GameManager.Instance.IsPaused)
        {
            thisTrans.position = freezePosition;
            thisTrans.rotation = freezeRotation;

            return;
        }

        // Stores the pose on every live step so that a later freeze or pause holds the plane
        // exactly where it was.
        freezePosition = thisTrans.position;
        freezeRotation = thisTrans.rotation;
        if (propellerSound.sound.isPlaying)
        {
            // Propeller pitch follows the throttle input, not the actual speed, within the sound's
            // min and max.
            propellerSound.sound.pitch = Mathf.Clamp(throttleVal * propellerSound.pitchMultiplier, propellerSound.pitchMin, propellerSound.pitchMax);
        }

        altitude = Altitude;
        //================
        //    ARROWS
        //================

        distanceFromToLandingPlace = Vector3.Distance(thisAirplane.transform.position, FlightManager.Instance.landingPlaceMarker.transform.position);

        dt = Time.fixedDeltaTime;                               //calculate delta time
        currRot = thisTrans.rotation.eulerAngles;               //get current global rotation string
        // Uses the previous step's relativeSpeed, so the gauge and all thresholds below lag thrust
        // by one step.
        speedRelativeToMax = relativeSpeed / speedMultiplierTemp;

        throttleVal = PlayerInput.Instance.Throttle;
        // Both input modes leave axisHorizontal negated from its source and axisVertical
        // optionally inverted. Other steering types keep the previous axis values.
        switch (steeringType)
        {
            case SteeringType.buttons:
                axisHorizontal = PlayerInput.Instance.CyclicLeftRight * -1;
                axisVertical = PlayerInput.Instance.CyclicUpDown;
                if (FlightManager.Instance.isInputModeInvert)
                {
                    axisVertical *= -1;
                }
                break;
            case SteeringType.tilt:

                // The tilt is taken relative to the calibrated rest reading, doubled, then
                // clamped. An x offset of 0.3 becomes 0.6, and one of 0.7 becomes 1.4, clamped to
                // 1.
                accel = Input.acceleration - FlightManager.Instance.accelerometerDefault;
                accel *= 2;
                accel.x = Mathf.Clamp(accel.x, -1, 1);
                accel.y = Mathf.Clamp(accel.y, -1, 1);
                axisHorizontal = accel.x * -1;
                axisVertical = accel.y;
                if (FlightManager.Instance.isInputModeInvert)
                {
                    axisVertical *= -1;
                }

                useJoy = true;
                
                break;
        }

        if (isGameFinished)
        {
            useJoy = false;                                       //if level is finished - flag to false
        }

        // Above 2000 units of altitude, negative vertical input (the sign used for takeoff
        // pitch-up) is dropped.
        if (axisVertical < 0 && altitude > 2000f)
            axisVertical = 0;

        //================
        //   CAMERA ARROWS
        //================

        dirVector = targetWaypoint - airplaneCamera.transform.position;
        // The north arrow shows the plane's heading against world forward, and the compass shows
        // the angle between the target direction and the nose. Both ease at dt*3 per step instead
        // of snapping.
        rot_arrow_north.z = Quaternion.FromToRotation(Vector3.forward, thisAirplane.transform.forward).eulerAngles.y;
        rot_arrow_compass.z = Quaternion.FromToRotation(dirVector, thisAirplane.transform.forward).eulerAngles.y;

        arrow_north.transform.rotation = Quaternion.Lerp(arrow_north.transform.rotation, Quaternion.Euler(rot_arrow_north), dt * 3);
        arrow_compass_rot_bone.transform.rotation = Quaternion.Lerp(arrow_compass_rot_bone.transform.rotation, Quaternion.Euler(rot_arrow_compass), dt * 3);

        // The gauge needle turns 280 degrees over the full relative speed range: 0.5 gives 360 -
        // 140 = 220 degrees.
        rot_speedMeter.z = 360 - speedRelativeToMax * 280;
        rot_speedMeter.z = Mathf.Clamp(rot_speedMeter.z, 0, 360);
        arrow_speedMeter.transform.localRotation = Quaternion.Lerp(arrow_speedMeter.transform.localRotation, Quaternion.Euler(rot_speedMeter), dt * 3);

        //--
        //-- start game if levelStartInAir
        if (levelStartInAir && !isGameStarted)                      
        {
            // Pre-start for in-air levels. The velocity keeps its magnitude but is turned along
            // the nose, the forward force ramps up, and the rotation stays at the start pose.
            // Execution continues and later returns at the not-started check.
            vecVelocity = thisRigid.transform.forward.normalized * thisRigid.velocity.magnitude;
            thisRigid.velocity = vecVelocity;
            tempForce = Mathf.Lerp(tempForce, speedMultiplierTemp * 0.6f, dt);
            thisRigid.AddForce(thisTrans.forward * tempForce, ForceMode.Force);

            thisTrans.rotation = startRotation_airplane;

            throttleVal = 0.7f;
            speedTo = 0.7f * speedMultiplierTemp;
            relativeSpeed = Mathf.Lerp(relativeSpeed, speedTo, 0.2f);
        }

        //--
        //-- respawim after airplane crash
        if (isRespawing)
        {
            // Runs every step until GoAfterRespawn clears the flag. The plane is held at the start
            // or last respawn point, its facing is chosen, and only the speed targets are primed.
            useJoy = false;
            if (FlightManager.Instance.numberOfVisitedWaypoints == 0)
            {
                thisTrans.position = startPosition_airplane;
            }
            else
            {
                thisTrans.position = respPos;
            }
            // A visible plane past its first waypoint and with fuel faces its target. Running out
            // of fuel uses the stored respawn rotation, and every other case uses the start
            // rotation.
            if (airplaneVisualModel.activeSelf && FlightManager.Instance.numberOfVisitedWaypoints > 0 && !FlightManager.Instance.runOutOfFuel)
            {
                thisTrans.LookAt(targetWaypoint);
            }
            else if(FlightManager.Instance.runOutOfFuel)
            {
                thisTrans.rotation = respRot;
            }
            else
            {
                thisTrans.rotation = startRotation_airplane;
            }
            // Without fuel, all rotation state is reset and speed targets drop to zero. Otherwise
            // full throttle and 0.8 of maximum thrust are primed for the relaunch.
            if (FlightManager.Instance.runOutOfFuel)
            {
                ResetRotVal();

                speedTo = 0;
                throttleVal = 0;
                speedRelativeToMax = 0.1f;
            }
            else
            {
                speedTo = speedMultiplierTemp * 0.8f;
                throttleVal = 1f;
                speedRelativeToMax = 0.8f;
            }

            return;
        }

        //--
        //-- calculate if airplane is on land
        if (numOfWheelsOnLand >= 3)
        {
            // On two contacts the plane counts as landed but cannot pitch below takeoff speed,
            // because the vertical input is cleared.
            planeIsOnLand = true;
        }
        else if (numOfWheelsOnLand == 2)
        {
            planeIsOnLand = true;
            if (speedRelativeToMax < takeoffSpeed)
            {
                axisVertical = 0;
            }
        }
        else
        {
            planeIsOnLand = false;
        }

        // Contacts are recounted only by collision callbacks, so this clears stale wheel counts
        // once the plane is clearly airborne.
        if (altitude > 1)
        {
            numOfWheelsOnLand = 0;
        }
        //--
        //-- if useJoy set value
        switch (FlightManager.Instance.flightSimulatorType)
        {
            // In pro mode joystick steering depends on FlightManager's in-use flag, and other
            // steering always applies. In casual2, inputs under 0.03 on both axes count as
            // released, so the plane self-levels.
            case FlightSimulatorTypes.pro:
                if(steeringType == SteeringType.joystick)
                {
                    useJoy = FlightManager.Instance.joystickIsInUse;
                }
                else
                {
                    useJoy = true;
                }
                

                break;
            case FlightSimulatorTypes.casual2:
                if (Mathf.Abs(axisHorizontal) < 0.03f && Mathf.Abs(axisVertical) < 0.03f)
                {
                    useJoy = false;
                }
                else
                {
                    useJoy = true;
                }

                break;
        }
        
        //--
        //-- if game is not started, return
        if (!isGameStarted)
        {
            // The first throttle above 0.1 starts a ground-start level. Until the game has
            // started, no flight forces below are applied.
            if (!levelStartInAir && PlayerInput.Instance.Throttle > 0.1f)
            {
                GameManager.Instance.StartGame();
                isGameStarted = true;
            }

            return;
        }

        //--
        //-- add force on tail of plane and keep it in the air
        if (numOfWheelsOnLand > 0 && airplaneHaveASingleBackWheel)
        {
            // On a taildragger touching the ground, with pitch between nose-up and 10 degrees
            // nose-down, a nose-down torque scales with speed. Pulling up above takeoff speed
            // divides it: at speed 0.5 and axisVertical -1 it becomes 2.5/70, about 0.036.
            float childRot = thisTrans.rotation.eulerAngles.x;
            Vector3 forceToLerp = Vector3.zero;

            if ((childRot > 180 && childRot <= 360) || (childRot < 10 && childRot >= 0))
            {
                forceToLerp = Vector3.right * 5 * speedRelativeToMax;

                if (axisVertical < 0 && speedRelativeToMax > takeoffSpeed)
                {
                    forceToLerp = forceToLerp / (-axisVertical * 70);
                }
            }
            thisRigid.AddRelativeTorque(forceToLerp, ForceMode.Acceleration);
        }

        //--
        //-- if airplane is on land - separate functionality
        if (planeIsOnLand)
        {
            // Forward stick cancels steering on the ground. The speed state switches to the ground
            // variants, whose rates set how fast thrust changes below.
            if (axisVertical > 0)
            {
                axisHorizontal = 0;
            }
            hRot = 0;
            if (speedTo > relativeSpeed)
            {
                gameState = AirplaneState.onLandRespawnSpeedUp;
            }
            else if (speedTo < relativeSpeed)
            {
                gameState = AirplaneState.onLandRespawnSpeedDown;
            }

            // With no steering input or almost no speed, the ground turn decays toward 0.
            if (speedRelativeToMax < 0.01 || axisHorizontal == 0)          //used to rotate airplane while in land and stand
            {
                turnVal = Mathf.Lerp(turnVal, 0, dt * 0.5f);                                      //reset turn
            }
            else if (axisHorizontal != 0)
            {
                
                // The target turn is -axisHorizontal divided by speed, so slow taxiing asks for
                // sharp turns. At speed 0.2 and full input the target is -5, which the clamp below
                // limits to -0.25 degrees per step. Speeds above takeoffSpeed+0.2 ease in faster.
                if (speedRelativeToMax > takeoffSpeed+0.2f && speedRelativeToMax != 0)
                {
                    turnVal = Mathf.Lerp(turnVal, -axisHorizontal / speedRelativeToMax, dt * speedRelativeToMax / 2);                                    //rotation
                }
                else if(speedRelativeToMax != 0)
                {
                    turnVal = Mathf.Lerp(turnVal, -axisHorizontal / speedRelativeToMax, dt * speedRelativeToMax / 3);                                    //rotation
                }
            }

            turnVal = Mathf.Clamp(turnVal, -0.25f, 0.25f);
            
            // Also skips NaN, which would otherwise corrupt the transform.
            if (speedRelativeToMax > 0.01f && turnVal != 0 && !(float.IsNaN(turnVal)))
            {
                thisTrans.Rotate(0, turnVal, 0);                                                        //apply rotation
            }

            // Above takeoff speed, pull-up input feeds only pitch torque, scaled by
            // takeOffStrength, so the nose can rotate for takeoff.
            if (speedRelativeToMax > takeoffSpeed && axisVertical < 0)
            {
                torque.y = 0;
                torque.z = 0;
                torque.x = Mathf.Lerp(torque.x, axisVertical * 10 * takeOffStrength, dt * 5);

                thisRigid.AddRelativeTorque(torque, ForceMode.Acceleration);
        //-- if airplane is on land - separate functionality end
            }
        }
        else
        {
            //-- if airplane is in air - separate functionality
            if (speedTo > relativeSpeed)
            {
                // The speed state in the air depends on whether the thrust target is above or
                // below the current thrust.
                gameState = AirplaneState.inAirSpeedUp;
            }
            else if (speedTo < relativeSpeed)
            {
                gameState = AirplaneState.inAirSpeedDown;
            }

            if (currRot.z > 180)
            {
                rollRotCheck = (360 - currRot.z);
            }
            else
            {
                rollRotCheck = currRot.z;
            }

            if (currRot.z > 360)                                                      //used to rotation update when crash
            {
                currRot.z = currRot.z % 360;
            }

            Debug.Log("SteeringSensitivity: " + SteeringSensitivity);
            if (this.useJoy)                                      //if we need using JOY
            {
                //=== joystickIsInUse == false == use STEERING AIRPLANE BUTTONS
                //=== joystickIsInUse == true == use JOYSTICK AIRPLANE BUTTONS
                switch (FlightManager.Instance.flightSimulatorType)
                {

                    // Pro mode eases pitch and roll torque toward input times the axis speed.
                    // Rates fall from 15/20 to 10 to 5 as altitude drops through 15 and 5, and
                    // below 5 the targets are also cut to 70%.
                    case FlightSimulatorTypes.pro:
                        if (altitude > 15)
                        {
                            torque.x = Mathf.Lerp(torque.x, axisVertical * pitchAxisSpeedPRO, dt * 15 / SteeringSensitivity);
                            torque.z = Mathf.Lerp(torque.z, axisHorizontal * rollAxisSpeedPRO, dt * 20 / SteeringSensitivity);
                        }
                        else if (altitude > 5)
                        {
                            torque.x = Mathf.Lerp(torque.x, axisVertical * pitchAxisSpeedPRO, dt * 10 / SteeringSensitivity);
                            torque.z = Mathf.Lerp(torque.z, axisHorizontal * rollAxisSpeedPRO, dt * 10 / SteeringSensitivity);
                        }
                        else
                        {
                            torque.x = Mathf.Lerp(torque.x, axisVertical * pitchAxisSpeedPRO * 0.7f, dt * 5 / SteeringSensitivity);
                            torque.z = Mathf.Lerp(torque.z, axisHorizontal * rollAxisSpeedPRO * 0.7f, dt * 5 / SteeringSensitivity);
                        }
                        break;
                    // Casual1 ignores physics torque and eases the rotation toward absolute pitch
                    // and roll angles of up to 90 degrees from input, keeping the current heading.
                    case FlightSimulatorTypes.casual1:
                        
                        hRot = Mathf.Lerp(hRot, axisHorizontal * 90, dt * 10 / SteeringSensitivity);
                        vRot = Mathf.Lerp(vRot, axisVertical * 90, dt * 0.5f / SteeringSensitivity);
                        
                        rotateTo = Quaternion.Euler(vRot, thisTrans.rotation.eulerAngles.y, hRot);
                        if (rotateTo != thisTrans.rotation)
                        {
                            thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation, rotateTo, dt);
                        }
                        break;
                    case FlightSimulatorTypes.casual2:
                        
                        // The roll target grows as the plane is already banked: 60 degrees of
                        // full-input bank when under 20 degrees, up to 90 past 60.
                        if (currRot.z < 20 || currRot.z > 340)
                        {
                            hRot = Mathf.Lerp(hRot, axisHorizontal * 60, dt * 10 / SteeringSensitivity);
                        }
                        else if (currRot.z < 40 || currRot.z > 320)
                        {
                            hRot = Mathf.Lerp(hRot, axisHorizontal * 70, dt * 10 / SteeringSensitivity);
                        }
                        else if (currRot.z < 60 || currRot.z > 300)
                        {
                            hRot = Mathf.Lerp(hRot, axisHorizontal * 80, dt * 10 / SteeringSensitivity);
                        }
                        else
                        {
                            hRot = Mathf.Lerp(hRot, axisHorizontal * 90, dt * 10 / SteeringSensitivity);
                        }
                        // Pitch authority grows with altitude: 30 degrees below 5 units up to 80
                        // above 20. The -8 offset applies only at the top band.
                        if (altitude < 5)
                        {
                            vRot = Mathf.Lerp(vRot, axisVertical * 30, dt * 0.5f / SteeringSensitivity);
                        }
                        else if (altitude < 15)
                        {
                            vRot = Mathf.Lerp(vRot, axisVertical * 50, dt * 0.5f / SteeringSensitivity);
                        }
                        else if (altitude < 20)
                        {
                            vRot = Mathf.Lerp(vRot, axisVertical * 65, dt * 0.5f / SteeringSensitivity);
                        }
                        else
                        {
                            vRot = Mathf.Lerp(vRot, axisVertical * 80 - 8, dt * 0.5f / SteeringSensitivity);
                        }

                        // Snaps tiny angles to zero so the eased rotation settles exactly level.
                        if (Mathf.Abs(hRot) < 0.1f)
                        {
                            hRot = 0;
                        }

                        if (Mathf.Abs(vRot) < 0.1f)
                        {
                            vRot = 0;
                        }

                        rotateTo = Quaternion.Euler(vRot, thisTrans.rotation.eulerAngles.y, hRot);
                        torque = Vector3.Lerp(torque, Vector3.zero, dt * 20);
                        if (rotateTo != thisTrans.rotation && !planeIsOnLand)
                        {
                            thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation, rotateTo, dt);
                        }
                        
                        break;
                }
            }
            else        //useJoy == false;
            {
                // With no active input, roll is eased toward 0 first and then pitch, at the slower
                // rate, so the plane returns to level flight on its current heading.
                hRot = Mathf.Lerp(hRot, 0, dt * 10 / SteeringSensitivity);
                if (currRot.x > 180) //for normalize plane return on straight direction
                {   
                    vRot = -(360 - currRot.x);
                }
                else
                {
                    vRot = currRot.x;
                }

                thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation, Quaternion.Euler(currRot.x, currRot.y, 0), dt * 0.8f);
                thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation, Quaternion.Euler(0, currRot.y, currRot.z), dt * 0.3f);
                
                torque = Vector3.Lerp(torque, Vector3.zero, dt * 20);
            }

            if (!freeRotation)
            {
                // Past 70% of the pitch limit (63 degrees for a limit of 90) in either direction,
                // pitch torque that would push further is damped, and opposing input still works.
                if (currRot.x < 360 - maxPitchRotationAngle * 0.7f && currRot.x > maxPitchRotationAngle * 0.7f)
                {
                    if (axisVertical > 0 && currRot.x < 180 || axisVertical < 0 && currRot.x > 180)
                    {
                        torque.x = Mathf.Lerp(torque.x, 0, dt * 30);                 
                    }
                }
                // Past 70% of the roll limit, roll torque toward that side is cut to zero
                // immediately.
                if (currRot.z < 360 - maxRollRotationAngle * 0.7f && currRot.z > maxRollRotationAngle * 0.7f)
                {
                    if (axisHorizontal > 0 && currRot.z < 180)
                    {
                        torque.z = 0;
                    }
                    if (axisHorizontal < 0 && currRot.z > 180)
                    {
                        torque.z = 0;
                    }
                }
            }

            if (FlightManager.Instance.flightSimulatorType == FlightSimulatorTypes.pro)
            {
                // Banks under 2.2 degrees produce no yaw. Beyond that, yaw torque grows with bank
                // and its sign follows the bank side. Pro uses 0.01 per degree, and the other
                // modes 0.03.
                if (rollRotCheck < 2.2f)
                {
                    torque2.y = Mathf.Lerp(torque2.y, 0, dt * 10);
                }
                else if (currRot.z > 180)
                {
                    torque2.y = Mathf.Lerp(torque2.y, rollRotCheck *  0.01f * yawRotationSpeed, dt * 5);
                }
                else
                {
                    torque2.y = Mathf.Lerp(torque2.y, rollRotCheck * -0.01f * yawRotationSpeed, dt * 5);
                }

                // Only pro mode applies the pitch and roll torque in the air. In the casual modes
                // it only affects the taildragger and takeoff torques.
                thisRigid.AddRelativeTorque(torque, ForceMode.Acceleration);
            }
            else
            {

                if (rollRotCheck < 2.2f)
                {
                    torque2.y = Mathf.Lerp(torque2.y, 0, dt * 10);
                }
                else if (currRot.z > 180)
                {
                    torque2.y = Mathf.Lerp(torque2.y, rollRotCheck * 0.03f * yawRotationSpeed, dt * 5);
                }
                else
                {
                    torque2.y = Mathf.Lerp(torque2.y, rollRotCheck * -0.03f * yawRotationSpeed, dt * 5);
                }
            }

            thisRigid.AddTorque(torque2, ForceMode.Acceleration);
           //--
            //-- add force if airplane lose altitude fast and flyng slow
            if (speedRelativeToMax < 0.5f && !planeIsOnLand && altitude > 0.3f)
            {
                // Below half speed, a downward pull is eased in and grows as speed falls, with
                // speed floored at 0.1. At speed 0.25 and above 5 units the target is 20/0.25 = 80
                // down, and below 5 units it doubles.
                if (altitude > 5)
                {
                    additionalForce = Vector3.Lerp(additionalForce, Vector3.down * 20 / Mathf.Clamp(speedRelativeToMax,0.1f,1), dt * 0.5f);
                }
                else
                {
                    additionalForce = Vector3.Lerp(additionalForce, Vector3.down * 40 / Mathf.Clamp(speedRelativeToMax, 0.1f, 1), dt * 0.5f);
                }
            }               //add force if altitude is low
            else if (altitude < 10f && !planeIsOnLand && altitude > 0.5f)
            {
                // Near the ground at or above half speed, an upward assist of 30 times speed keeps
                // the plane off the surface.
                additionalForce = Vector3.Lerp(additionalForce, Vector3.up * 30 * speedRelativeToMax, dt);
            }
            else
            {
                additionalForce = Vector3.Lerp(additionalForce, Vector3.zero, dt * 10);
            }
            
            thisRigid.AddForce(additionalForce, ForceMode.Acceleration);

        }

        //-- manage speed
        switch (gameState)
        {
            // Picks the easing rate for thrust. Braking on the ground takes the full dt, and
            // in-air changes are slowest at 0.1 to 0.15 of dt.
            case AirplaneState.inAirSpeedDown:                //in air lose speed
                time1 = dt * 0.15f;
                break;
            case AirplaneState.inAirSpeedUp:                  //in air speed up
                time1 = dt * 0.1f;
                break;
            case AirplaneState.onLandRespawnSpeedDown:
                if (isBreaking)
                {
                    time1 = dt;
                }
                else
                {
                    time1 = dt * 0.4f;
                }
                break;
            case AirplaneState.onLandRespawnSpeedUp:
                time1 = dt * 0.1f;
                break;
        }

        //-- apply speed
        speedTo = throttleVal * speedMultiplierTemp;

        // In the air, thrust never targets below a third of maximum, so even zero throttle keeps
        // 166667 of 500000.
        if (!planeIsOnLand)
        {
            speedTo = Mathf.Clamp(speedTo, speedMultiplierTemp / 3, speedMultiplierTemp);
        }

        // An exponential ease: at dt 0.02 in inAirSpeedUp each step closes 0.2% of the gap to
        // speedTo.
        relativeSpeed = Mathf.Lerp(relativeSpeed, speedTo, time1);
        forceAirPlane = thisAirplane.transform.forward * relativeSpeed;

        //if airplane stands still with no throttle, reset to 0
        if (speedRelativeToMax < 0.1f && throttleVal < 0.1f)
        {
            // A stopped plane with throttle under 0.1 gets no push, so it stays parked.
            forceAirPlane = Vector3.zero;
        }

        thisRigid.AddForce(forceAirPlane);

        //fix velocity - delete drifting
        vecVelocity = thisRigid.transform.forward.normalized * thisRigid.velocity.magnitude;
        // Reprojects the velocity along the nose every step, which removes sideslip and makes
        // turning the plane turn its motion. Kinematic bodies are left alone.
        if(!thisRigid.isKinematic)
        {
            thisRigid.velocity = vecVelocity;
        }

        // Landing after every waypoint has been visited ends the level. This check runs every such
        // step.
        if (planeIsOnLand && waypointsVisitedAll)
        {
            FlightManager.Instance.FinishLevelWithSuccess();
        }
    }
    #endregion

    #region Collision
    public override void OnCollisionEnter(Collision coll)
    {
        // Each contact overwrites the flag, so only the last contact decides whether the plane
        // crashes. Earlier valid wheel contacts still add to the count.
        bool ifShow = false;

        foreach (ContactPoint cntPoint in coll.contacts)
        {
            // A wheel contact counts as a touchdown only at or below maxLandingSpeed. Faster wheel
            // contacts and all other contacts mark a crash.
            if (isWheelTouchingTheGround(cntPoint) && speedRelativeToMax <= maxLandingSpeed)
            {
                numOfWheelsOnLand += 1;
                ifShow = false;
            }
            else
            {
                ifShow = true;
            }
        }
        if (ifShow)
        {
            // A crash hides and freezes the plane before the base vehicle collision handling runs.
            ManageAirplaneVisual(false);
            //call base method
            base.OnCollisionEnter(coll);
        }

    }

    private bool isWheelTouchingTheGround(ContactPoint contactPoint)
    {
        // Tests both colliders against the wheel and landing-area masks, with either side allowed
        // to be the wheel. Shift binds tighter than &, so each layer index becomes a single-bit
        // mask first.
        _wheelsCheck = (1 << contactPoint.thisCollider.gameObject.layer & FlightManager.Instance.wheelsLayer) != 0;
        _roadCheck = (1 << contactPoint.otherCollider.gameObject.layer & FlightManager.Instance.landingAreaLayer) != 0;

        if (!_roadCheck && !_roadCheck)
        {
            _wheelsCheck = (1 << contactPoint.otherCollider.gameObject.layer & FlightManager.Instance.wheelsLayer) != 0;
            _roadCheck = (1 << contactPoint.thisCollider.gameObject.layer & FlightManager.Instance.landingAreaLayer) != 0;
        }

        if (_wheelsCheck && _roadCheck)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Contacts with the road layer overwrite the wheel count with the current contact total, while
    /// OnCollisionEnter adds to it. The value therefore depends on which callback ran last.
    /// </summary>
    void OnCollisionExit(Collision coll)
    {
        if (coll.gameObject.layer == roadLayer)
        {
            numOfWheelsOnLand = coll.contacts.Length;
        }
    }

    void OnCollisionStay(Collision coll)
    {
        if (coll.gameObject.layer == roadLayer)
        {
            numOfWheelsOnLand = coll.contacts.Length;
        }
    }

    #endregion

    /// <summary>
    /// Clears the accumulated rotation, torque, input axes and thrust rate so that a respawn starts
    /// without leftover motion commands.
    /// </summary>
    public void ResetRotVal()
    {
        forceAirPlane = Vector3.zero;                           //reset speed
        vRot = 0;                           //reset vertical rotation value
        hRot = 0;                           //reset horizontal rotation value
        axisVertical = 0;                //reset axis vertical value
        axisHorizontal = 0;              //reset axis horizontal value
        torque = Vector3.zero;
        torque2 = Vector3.zero;
        time1 = 0;                      //reset timer value
    }

    /// <summary>
    /// Ends the respawn hold started by AnotherGo_airplane. It restores the saved on-land state so
    /// the next step takes the right ground or air branch.
    /// </summary>
    public void GoAfterRespawn()
    {
        ResetRotVal();
        isRespawing = false;
        planeIsOnLand = onLandRespawn;
    }

    #region Save.Load
    /// <summary>
    /// Stores targetWaypoint, not the plane's current position, as the saved position, together
    /// with the current rotation and ground state.
    /// </summary>
    public AirplaneData GetAirplaneData                       //get airplane data
    {
        get
        {
            getAirplaneData.airplanePos = targetWaypoint;
            getAirplaneData.airplaneRot = thisTrans.rotation;
            getAirplaneData.wasOnLand = planeIsOnLand;

            return getAirplaneData;
        }
    }

    /// <summary>
    /// Without fuel, only the respawn flag is set, and FixedUpdate then holds the stored respawn
    /// pose with zero thrust. Otherwise the plane is placed and given thrust at 1/1.3 of maximum,
    /// 384615 for a multiplier of 1.
    /// </summary>
    public void AnotherGo_airplane(AirplaneData savedData)          //load airplane data
    {
        if (!FlightManager.Instance.runOutOfFuel)
        {
            ResetRotVal();
            // Before any waypoint is visited, the plane returns to its parent's origin with the
            // saved rotation.
            if (FlightManager.Instance.numberOfVisitedWaypoints == 0)
            {
                thisTrans.localPosition = Vector3.zero;
                thisTrans.rotation = savedData.airplaneRot;
            }
            else
            {
                // Low or on-land saves are lifted to a height of 35 so that the relaunch happens
                // in the air. The changed height is also kept in respPos.
                if (savedData.airplanePos.y < 10 || savedData.wasOnLand)
                {
                    savedData.airplanePos.y = 35;
                    thisTrans.position = savedData.airplanePos;
                }
                else
                {
                    thisTrans.position = savedData.airplanePos;
                }
                thisTrans.LookAt(targetWaypoint);
            }

            respPos = savedData.airplanePos;
            onLandRespawn = savedData.wasOnLand;
            planeIsOnLand = onLandRespawn;
            throttleVal = 1;
            speedTo = speedMultiplierTemp / 1.3f;
            relativeSpeed = speedMultiplierTemp / 1.3f;               //load speed
        }

        isRespawing = true; //flag to true
    }
    #endregion

    /// <summary>
    /// Casts an unlimited ray straight down from rayPoint. A hit 12 units below a rayPoint at local
    /// height 2 reads as altitude 10, and with no hit it reads 0, which counts as grounded height.
    /// </summary>
    private float Altitude
    {
        get
        {
            Vector3 point = new Vector3(rayPoint.transform.position.x, rayPoint.transform.position.y, rayPoint.transform.position.z);
            Ray ray = new Ray(point, Vector3.down);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, altitudeCheckLayers))
            {
                return hit.distance - rayPoint.transform.localPosition.y;
            }
            return 0f;
        }
    }

}
