/*
 * Keeps its object active only while the recorder is in stateEnabled. Without an enabled recorder
 * it checks once against Idle and never listens for changes.
 */
using UnityEngine;

public class ShowElementWithGameRecorderState : MonoBehaviour
{
	public GameStateRecorder.RecorderState stateEnabled;
 
    void Start()
    {
        if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled)
        {
            GameStateRecorder.Instance.StateChanged += HandleStateChanged;
            SetState();
        }
        else
        {
            SetState(GameStateRecorder.RecorderState.Idle);
        }
    }
    void OnDestroy()
    {
        if (GameStateRecorder.Instance != null)
        {
            GameStateRecorder.Instance.StateChanged -= HandleStateChanged;
        }
    }
    private void HandleStateChanged(GameStateRecorder.RecorderState state)
    {
        SetState(state);
    } 
    private void SetState()
    {
        if (GameStateRecorder.Instance != null)
        {
            SetState(GameStateRecorder.Instance.State);
        }
    }
    private void SetState(GameStateRecorder.RecorderState elementState)
    {
        // The subscription stays in place while the object is inactive, so a later state change
        // can show it again; it is removed only in OnDestroy.
        gameObject.SetActive(elementState == stateEnabled);
    }
}
