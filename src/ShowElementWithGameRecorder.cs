/*
 * Shows or hides its object depending on whether game recording is enabled. The check runs at
 * Start and again each time the game manager reports a level load.
 */
using UnityEngine;

public class ShowElementWithGameRecorder : MonoBehaviour
{
	public bool stateWithGameRecording  = true;     
    void Start()
    {
        SetState();
        if (ParkingGame.Gameplay.GameManager.Instance != null)
        {
            ParkingGame.Gameplay.GameManager.Instance.LevelLoaded += HandleLevelLoaded;
        }
    }
    void OnDestroy()
    {
        if (ParkingGame.Gameplay.GameManager.Instance != null)
        {
            ParkingGame.Gameplay.GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
        }
    }
    private void SetState()
    {
        SetState(RecordingEnabled());
    }
    private void SetState(bool state)
    {
        // With stateWithGameRecording true the object is visible only while recording is on; false
        // inverts this.
        if(state)
        {
            gameObject.SetActive(stateWithGameRecording);
        }
        else
        {
            gameObject.SetActive(!stateWithGameRecording);
        }
    }
    private bool RecordingEnabled()
    {
        // A missing recorder counts as recording disabled.
        return GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled;
    }
    private void HandleLevelLoaded()
    {
        SetState();
    }
}
