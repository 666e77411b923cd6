/*
 * Plays or reverses an animation when the recorder reports a change in its rewind-on-demand flag.
 * In Awake the animation is resolved from the same object if unassigned and rewound to its start.
 * The event is subscribed only when recording is enabled.
 */
using UnityEngine;

public class RewindOnDemandAnimationController : MonoBehaviour
{
    public GameObjectAnimation gameObjectAnimation;
    public Button rewindTimeButton; 
    public bool stateWithRewindOnDemand;

    void Awake()
    {
        if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled)
        {
            GameStateRecorder.Instance.RewindOnDemandStateChanged += HandleRewindOnDemandStateChanged;
        }
        if (gameObjectAnimation == null)
        {
            gameObjectAnimation = GetComponent<GameObjectAnimation>();
        }
        gameObjectAnimation.Rewind();
    }
    void OnDestroy()
    {
        if (GameStateRecorder.Instance != null)
        {
            GameStateRecorder.Instance.RewindOnDemandStateChanged -= HandleRewindOnDemandStateChanged;
        }
    }
    private void HandleRewindOnDemandStateChanged(bool state)
    {
        // When the flag matches stateWithRewindOnDemand, the animation is stopped if needed and
        // then plays forward from there.
        if(state == stateWithRewindOnDemand)
        {
            if (gameObjectAnimation.IsPlaying)
            {
               gameObjectAnimation.Stop();
            }
            gameObjectAnimation.Play();
        }
        else if(state != stateWithRewindOnDemand)
        {
            if (gameObjectAnimation.IsPlaying)
            {
                gameObjectAnimation.Stop();
            }
            // Otherwise it animates back only while the game is playing or in its end animation;
            // in any other game state it snaps to the start through Rewind.
            if(ParkingGame.Gameplay.GameManager.Instance.GameState == ParkingGame.Gameplay.GameState.Playing
                || ParkingGame.Gameplay.GameManager.Instance.GameState == ParkingGame.Gameplay.GameState.EndGameAnimation)
            {
                gameObjectAnimation.PlayReverse();
            }
            else
            {
                gameObjectAnimation.Rewind();
            }
        }
    }
}
