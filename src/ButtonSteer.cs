/*
 * Turns two on-screen buttons into a steering value of -1, 0 or 1. Pressing left or right sets a
 * target, and releasing or cancelling either button sets it back to 0. The handlers only store the
 * target, and Update copies it into the inherited Value on the next frame. The subscriptions made
 * in Start are removed in OnDestroy.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class ButtonSteer : InputControll {
    
    [System.Serializable]
    public class Buttons
    {
        public Button buttonLeft;
        public Button buttonRight;
    }
    
    public Buttons buttons;
	
	private float targetValue;
    
	// Use this for initialization
    void Start() 
    {
        buttons.buttonLeft.ButtonDown += HandleButtonLeftDown;
        buttons.buttonLeft.ButtonUp += HandleButtonUp;
        // A cancel is treated like a release, so the value still returns to 0 when a press ends
        // without a normal button-up.
        buttons.buttonLeft.ButtonCancel += HandleButtonUp;
        buttons.buttonRight.ButtonDown += HandleButtonRightDown;
        buttons.buttonRight.ButtonUp += HandleButtonUp;
        buttons.buttonRight.ButtonCancel += HandleButtonUp;
    }
    
    void OnDestroy()
    {
        // Each reference is checked before unsubscribing, so teardown does not throw when a button
        // was never assigned.
        if (buttons != null)
        {
            if (buttons.buttonLeft != null)
            {
                buttons.buttonLeft.ButtonDown -= HandleButtonLeftDown;
                buttons.buttonLeft.ButtonUp -= HandleButtonUp;
                buttons.buttonLeft.ButtonCancel -= HandleButtonUp;
            }
            if (buttons.buttonRight != null)
            {
                buttons.buttonRight.ButtonDown -= HandleButtonRightDown;
                buttons.buttonRight.ButtonUp -= HandleButtonUp;
                buttons.buttonRight.ButtonCancel -= HandleButtonUp;
            }
        }
    }
    
    void Update()
    {
		// Value is written only when it differs from the target.
		if (Value != targetValue)
			Value = targetValue;
    }
    	
	
    void HandleButtonLeftDown(Button button) 
	{	
		SetValue(-1);
	}
	
    void HandleButtonRightDown(Button button) 
	{
		SetValue(1);
	}
	
	/// <summary>
	/// Releasing either button clears the target even if the other is still held: hold left, press
	/// right, release right, and the value is 0 while left stays down.
	/// </summary>
	void HandleButtonUp(Button button) 
	{ 
		SetValue(0);
	}
	
	void SetValue(int val) 
    {
        targetValue = val;
    }
}
