using ParkingGame;
using UnityEngine;
using ParkingGame.Gameplay;

/// <summary>
/// This script forces the gameplay to be paused when this gameobject is opened.
/// </summary>
public class GameplayPausingMenu : MonoBehaviour {

    private string menuName;
    public bool pauseStateBeforeMenuOpen;
    private bool applicationBeingPaused;

    private void Start()
    {
        menuName = gameObject.name;
        MenuManager.Instance.MenuOpen += HandleMenuManagerInstanceMenuOpen;
        MenuManager.Instance.MenuClose += HandleMenuManagerInstanceMenuClose;
    }

    private void OnDestroy()
    {
        MenuManager.Instance.MenuOpen -= HandleMenuManagerInstanceMenuOpen;
        MenuManager.Instance.MenuClose -= HandleMenuManagerInstanceMenuClose;
        MessageManager.Instance.CountdownFinished -= HandleCountdownOver;
        MessageManager.Instance.CountdownCanceled -= HandleCountdownOver;
    }

    protected virtual void HandleMenuManagerInstanceMenuOpen(MenuWindow obj)
    {
        // Acts only for the menu with this object's name, when no window is opening or closing and
        // the game is not on the end screen.
        if (!pauseStateBeforeMenuOpen && obj.name == menuName && MenuManager.Instance.WindowsInCycle == 0 && GameManager.Instance.GameState != GameState.EndGameScreen)
        {
            // Only record the pause before menu open state once, does not matter how many menus
            // are opened unless the player unpauses somehow
            pauseStateBeforeMenuOpen = GameManager.Instance.IsPaused && !MessageManager.Instance.CountDownRunning;

            // In case somehow a countdown is opened while a menu is already open
            MessageManager.Instance.StopCountDown();

            // Pause Level and AFTER pauseStateBeforeMenuOpen is set to true
            GameManager.Instance.PauseLevel(true);
        }
    }

    protected virtual void HandleMenuManagerInstanceMenuClose(MenuWindow obj)
    {
        // Resumes only if the game was unpaused before this menu opened. Resuming happens after
        // the countdown, and a cancelled countdown resumes as well.
        if (GameManager.Instance != null && GameManager.Instance.GameState != GameState.EndGameScreen && MenuManager.Instance.WindowsInCycle == 0 && GameManager.Instance.IsPaused && obj.name == menuName)
        {
            if (!pauseStateBeforeMenuOpen)
            {
                // ...Resume if all gameplay pausing menus have been closed
                MessageManager.Instance.CountdownFinished += HandleCountdownOver;
                MessageManager.Instance.CountdownCanceled += HandleCountdownOver;
                MessageManager.Instance.PlayCountDown();
            }
            pauseStateBeforeMenuOpen = false;
        }
    }

    private void HandleCountdownOver()
    {
        // Unsubscribes first, so that a later countdown does not call this handler twice.
        MessageManager.Instance.CountdownFinished -= HandleCountdownOver;
        MessageManager.Instance.CountdownCanceled -= HandleCountdownOver;
        GameManager.Instance.PauseLevel(false);
    }
}
