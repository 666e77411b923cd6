/// <summary>
/// Vehicle control callbacks for throttle and flight-mode switching, plus steering hand, setup,
/// input type and wheel positions.
/// </summary>
public delegate void SetThrottleVal(float val, bool inAir);

public delegate void SwitchGameSteeringFlightAction(FlightSimulatorTypes type);

public enum SteeringHand
{
    /// <summary>
    /// Right is 0, so a default SteeringHand is Right.
    /// </summary>
    Right = 0,
    Left = 1
}

public enum SteeringSetupName
{
    Car = 0,
    Boat = 1,
    Jet = 2,
    Boat2 = 3,
    Helicopter = 4,
    Car_Handbrake = 5,
    Airplane = 6
}

public enum SteeringType
{
    buttons = 0,
    tilt = 1,
    joystick = 2
}

public enum WheelPos
{
    FRONT_LEFT = 0,
    FRONT_RIGHT = 1,
    REAR_LEFT = 2,
    REAR_RIGHT = 3
}
