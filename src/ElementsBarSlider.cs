/*
 * Turns holding either of two Buttons into repeated ±1 steps on the sibling ElementsBar, and the
 * steps speed up while the button is held. Press handlers set the direction and reset the timing,
 * Update applies the steps, and release or cancel stops them.
 */
using UnityEngine;

[RequireComponent(typeof(ElementsBar))]
public class ElementsBarSlider : MonoBehaviour {

    public bool debug = false;
    ElementsBar bar;
  
    public Button[] buttons;

    // 1 - Increase, -1 - Decrease
    int valueChange;

    bool isPressed;
    float startTime;
    float valueChangeIntervalMax = 0.9f;
    float valueChangeIntervalMin = 0.1f;
    float valueChangeIntervalCurrent = 1f;

	void Start () {
        bar = GetComponent<ElementsBar>();
        // With fewer than two buttons nothing is subscribed, and buttons past index 1 are ignored.
        if (buttons.Length > 1) {
            buttons[0].ButtonDown += HandleButtonPressedIncrease;
            buttons[1].ButtonDown += HandleButtonPressedDecrease;
            
            buttons[0].ButtonUp += HandleButtonReleased;
            buttons[0].ButtonCancel += HandleButtonReleased;
            buttons[1].ButtonUp += HandleButtonReleased;
            buttons[1].ButtonCancel += HandleButtonReleased;
        }
	}

    void Update () {
        if (debug) Debug.Log(bar.ValueInt);

        if (isPressed && (Time.realtimeSinceStartup - startTime) > valueChangeIntervalCurrent) {
            bar.ValueInt += valueChange;
            // Each step halves the wait, clamped to 0.1–0.9 s, so steps come at the press, then
            // after 0.45, 0.225 and 0.1125 s, and then every 0.1 s.
            valueChangeIntervalCurrent = Mathf.Clamp(valueChangeIntervalCurrent / 2, valueChangeIntervalMin, valueChangeIntervalMax);
            startTime = Time.realtimeSinceStartup;
        }
    }

    void HandleButtonPressedIncrease(Button button) {
        ResetValueChangeInterval();
        isPressed = true;
        valueChange = 1;
    }

    void HandleButtonPressedDecrease(Button button) {
        ResetValueChangeInterval();
        isPressed = true;
        valueChange = -1;
    }
    
    void HandleButtonReleased(Button button) {
        isPressed = false;
    }

    void ResetValueChangeInterval() {
        valueChangeIntervalCurrent = valueChangeIntervalMax;
        // Backdating startTime by the full interval makes the next Update take the first step at
        // once.
        startTime = Time.realtimeSinceStartup - valueChangeIntervalCurrent;
    }
}
