/*
 * Feeds touch-screen PlayerInput values into the car controller and turns gear-up and gear-down
 * events into a requested gear. The event handler sets inputTargetGear, and GetInput, called by
 * the base controller, passes it on until the drivetrain reaches the forward gear. It then
 * switches to automatic so the drivetrain keeps its own gear. Start subscribes to the input event
 * and OnDestroy unsubscribes.
 */
using UnityEngine;

public class TouchScreenCarController : CarController
{
    public int inputTargetGear;
    /// <summary>
    /// Left at its default 0; together with forward 2 and automatic 3, gear values here are 0
    /// reverse, 1 neutral, 2 forward, above 2 automatic.
    /// </summary>
    public readonly int targetReverseValue;
    public readonly int targetAutomaticValue = 3;
    public readonly int targetForwardValue = 2;
    public bool canDrive = true;


    protected override void Start()
    {
        base.Start();

        if(PlayerInput.Instance != null)
        {
            PlayerInput.Instance.ActionInputRegistered += HandlePlayerInputInstanceActionInputRegistered;
        }

        inputTargetGear = this.drivetrain.gear;
    }

    protected void OnDestroy()
    {
        if(PlayerInput.Instance != null)
        {
            PlayerInput.Instance.ActionInputRegistered -= HandlePlayerInputInstanceActionInputRegistered;
        }
    }

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        if(PlayerInput.Instance != null)
        {
            // Scaling by timeScale gives zero throttle while the game is paused at timeScale 0.
            throttleInput = PlayerInput.Instance.Throttle * Time.timeScale;
            brakeInput = PlayerInput.Instance.Brakes;
            steerInput = PlayerInput.Instance.Steer;

            if(canDrive)
            {
                handbrakeInput = PlayerInput.Instance.HandBrake;
            }
            else
            {
              // With driving disabled the handbrake is held fully on.
              handbrakeInput = 1;
            }

            startEngineInput = PlayerInput.Instance.Engine;
        }
        else
        {
            throttleInput = 0;
            brakeInput = 0;
            steerInput = 0;
            startEngineInput = false;
            handbrakeInput = 0;
        }

        clutchInput = 0;

        // In automatic, or when the drivetrain reverses by itself, the current gear is echoed back
        // so no shift is requested.
        if(inputTargetGear > targetForwardValue || drivetrain.autoReverse)
        {
            targetGear = drivetrain.gear;
        }
        else
        {
            targetGear = inputTargetGear;

            // Trace: GearUp sets 2 and GetInput requests 2; once the drivetrain reports gear 2 and
            // is not mid-shift, the input becomes 3 and later calls take the first branch. Reverse
            // (0) is never promoted, so it stays requested.
            if(drivetrain.gear == targetForwardValue && inputTargetGear == targetForwardValue && !drivetrain.changingGear)
            {
                inputTargetGear = targetAutomaticValue;
            }
        }
    }

    void HandlePlayerInputInstanceActionInputRegistered(PlayerInput.InputActions obj, object[] param)
    {
        if(canDrive)
        {
            switch(obj)
            {
            case PlayerInput.InputActions.GearUp:
                if(inputTargetGear != targetForwardValue)
                {
                    inputTargetGear = targetForwardValue;
                }
                break;

            case PlayerInput.InputActions.GearDown:
                if(inputTargetGear != targetReverseValue)
                {
                  inputTargetGear = targetReverseValue;
                }
                break;
            }
        }
        else
        {
            // Any action while driving is disabled requests neutral.
            inputTargetGear = 1; // (neutral)
        }
    }
}
