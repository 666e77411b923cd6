/*
 * Drives a rewind panel animation and an optional play button from recorder events. Start rewinds
 * both animations and hides the button, and while recording is enabled it listens for state
 * changes and time jumps. Entering shownState plays the panel in and resets the button. The first
 * time the recorder is then set to a time before the recording end, the button appears and
 * animates in. Leaving shownState hides the button and plays the panel back out, or snaps it shut
 * outside active gameplay.
 */
using UnityEngine;

public class RewindPanelAnimationController : MonoBehaviour
{
    public GameStateRecorder.RecorderState shownState = GameStateRecorder.RecorderState.Rewinding;
    public GameObjectAnimation gameObjectAnimation;
    public GameObjectAnimation playButtonAnimation;
    /// <summary>
    /// This latch lets the play button appear at most once per entry into shownState;
    /// HandleStateChanged resets it.
    /// </summary>
    bool valueChanged = false;
    void Start()
    {
        if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled)
        {
            GameStateRecorder.Instance.StateChanged += HandleStateChanged;
            GameStateRecorder.Instance.TimeSet += HandleTimeSet;
        }
        if (gameObjectAnimation == null)
        {
            gameObjectAnimation = GetComponent<GameObjectAnimation>();
        }
        
        gameObjectAnimation.Rewind();
        if (playButtonAnimation != null)
        {
            playButtonAnimation.Rewind();
            playButtonAnimation.gameObject.SetActive(false);
        }
    }
    void OnDestroy()
    {
        if (GameStateRecorder.Instance != null)
        {
            GameStateRecorder.Instance.StateChanged -= HandleStateChanged;
            GameStateRecorder.Instance.TimeSet -= HandleTimeSet;
        }
    }
    private void HandleTimeSet(float time)
    {
        // A time equal to recordingEndTime does not show the button; only a move to a time before
        // the end does.
        if (!valueChanged && time < GameStateRecorder.Instance.recordingEndTime)
        {
            valueChanged = true;
            if (playButtonAnimation != null)
            {
                playButtonAnimation.gameObject.SetActive(true);
                playButtonAnimation.Play();
            }
        }
    }
    private void HandleStateChanged(GameStateRecorder.RecorderState recorderState)
    {
        if (recorderState == shownState)
        {
            if (gameObjectAnimation.IsPlaying)
            {
                gameObjectAnimation.Stop();
            }
            gameObjectAnimation.Play();
            // Here the button is reset only if it is still animating; a button that has finished
            // stays visible until the recorder leaves shownState.
            if (playButtonAnimation != null && playButtonAnimation.IsPlaying)
            {
                playButtonAnimation.Stop();
                playButtonAnimation.Rewind();
                playButtonAnimation.gameObject.SetActive(false);
            }
            valueChanged = false;
        }
        else
        {
            if (gameObjectAnimation.IsPlaying)
            {
                gameObjectAnimation.Stop();
            }
            if (playButtonAnimation != null)
            {
                if (playButtonAnimation.IsPlaying)
                {
                    playButtonAnimation.Stop();
                }
                playButtonAnimation.Rewind();
                playButtonAnimation.gameObject.SetActive(false);
            }
            if (ParkingGame.Gameplay.GameManager.Instance.GameState == ParkingGame.Gameplay.GameState.Playing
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
