/*
 * Forwards a button's release to HandlePressed for subclasses to override, and drops releases that
 * arrive while the tween animation from the last accepted press is still running.
 */
using UnityEngine;

public class ButtonCommand : MonoBehaviour {

    public Button button;

    private float actionTime; // timer for delay/animation

    protected virtual void Awake () {
        if (button == null) {
            button = GetComponent<Button>();
        }

        if (button == null) {
            button = GetComponentInChildren<Button>();
        }

        button.ButtonUp += HandleButtonUp;
    }

    protected virtual void OnDestroy () {
        if (button != null) {
            button.ButtonUp -= HandleButtonUp;
        }
    }

    protected virtual void HandleButtonUp (Button button) {
        if (button.buttonAnimationType == Button.ButtonAnimationType.TweenAnimation && button.gameObjectAnimation != null) {
            // Example: with animationTime 0.3 and the last accepted press at 10.0 s real time, a
            // release at 10.2 is ignored, while one at 10.4 passes and resets actionTime.
            if (Time.realtimeSinceStartup - actionTime > button.gameObjectAnimation.animationTime) {
                actionTime = Time.realtimeSinceStartup;
                HandlePressed(button);
            }

        } else {
            HandlePressed(button);
        }
    }

    protected virtual void HandlePressed (Button button) {
    }
}
