using ParkingGame.Gameplay;
using UnityEngine;

/// <summary>
/// Links a switch button to the scene's Siren: on plays it, off stops it, and a game restart sets
/// the button back to off.
/// </summary>
public class ToggleSirenCommand : SwitchButtonCommand
{
    protected override void Awake()
    {
        base.Awake();
        GameManager.Instance.GameRestart += HandleGameRestart;
    }

    private void OnDestroy()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.GameRestart -= HandleGameRestart;
        }
    }

    private void HandleGameRestart()
    {
        // Only the button state is reset here; stopping the siren depends on the state change
        // reaching HandleButtonStateChange.
        button.State = false;
    }

    protected override void HandleButtonStateChange(bool obj, SwitchButton button)
    {
        base.HandleButtonStateChange(obj, button);
        // Siren.Instance is null when the scene has no Siren, and the toggle is then ignored.
        if (Siren.Instance != null)
        {
            if (obj)
            {
                Siren.Instance.Play();
            }
            else
            {
                Siren.Instance.Stop();
            }
        }
    }
}
