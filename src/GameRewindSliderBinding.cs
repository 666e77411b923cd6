/*
 * Maps the position of a drag slider onto the recorded time span while the recorder is rewinding,
 * so dragging scrubs through recorded play. Both subscriptions are made in Awake only if a
 * recorder instance exists, and are removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GameRewindSliderBinding : MonoBehaviour
{
    public DragSlider slider;
    void Awake()
    {
        if (GameStateRecorder.Instance != null)
        {
            if(slider == null)
            {
                slider = GetComponent<DragSlider>();
            }
            // A slider value of 1 stands for the end of the recording.
            slider.defaultValue = 1;
            slider.ValueChanged += HandleValueChanged;
            GameStateRecorder.Instance.StateChanged += HandleStateChanged;
        }
    }
    void OnDestroy()
    {
        if (GameStateRecorder.Instance != null)
        {
            GameStateRecorder.Instance.StateChanged -= HandleStateChanged;
        }
        if (slider != null)
        {
            slider.ValueChanged -= HandleValueChanged;
        }
    }
    private void HandleStateChanged(GameStateRecorder.RecorderState state)
    {
        if (state == GameStateRecorder.RecorderState.Rewinding)
        {
            slider.SetValue(1);
        }
    }
    private void HandleValueChanged(float sliderValue)
    {
        if (GameStateRecorder.Instance.State == GameStateRecorder.RecorderState.Rewinding)
        {
            float start = GameStateRecorder.Instance.recordingStartTime;
            float recordingTimeSpan = GameStateRecorder.Instance.recordingEndTime - GameStateRecorder.Instance.recordingStartTime;
            // Linear map from slider value to time; e.g. start 10, end 30 and a value of 0.25 give
            // SetTime(15).
            GameStateRecorder.Instance.SetTime(start + recordingTimeSpan * sliderValue);
        }
    }
}
