using System.Collections;
using ParkingGame;
using UnityEngine;
using ParkingGame.Gameplay;

/// <summary>
/// Currently, the gameplay can be paused by opening the PauseMenu OR by putting the application
/// into the background. When opening the PauseMenu, the gameplay is only paused at the point
/// the menu window has opened. When putting the application into the background, the gameplay
/// is paused immediately. The reason for this difference is so that if you put the game into
/// the background the gameplay is paused as soon as possible, which is a higher priority than
/// noticing the player's decision to open a menu.
/// </summary>
public class PauseManager : MonoBehaviour
{
    /// <summary>
    /// True when the game was already paused before the menu opened. Closing the menu then leaves
    /// the game paused.
    /// </summary>
    public bool pauseStateBeforeMenuOpen;
    private bool applicationBeingPaused;

	public string menuName = "PauseMenu";

    private void Start()
    {
        MenuManager.Instance.MenuOpen += HandleMenuManagerInstanceMenuOpen;
        MenuManager.Instance.MenuClose += HandleMenuManagerInstanceMenuClose;
        GameManager.Instance.LevelLoaded += HandleLevelLoaded;
    }

    /// <summary>
    /// Running as a coroutine lets the resume path wait a few frames before pausing the audio
    /// again.
    /// </summary>
    private IEnumerator OnApplicationPause(bool pause)
    {
        if (GameManager.Instance != null){
	        // Opens the pause menu on backgrounding only if play is active or a countdown is
	        // running. Otherwise the game is already paused.
	        if (!GameManager.Instance.IsPaused || MessageManager.Instance.CountDownRunning) {
                if(GameManager.Instance.GameState != GameState.EndGameScreen && GameManager.Instance.GameState != GameState.EndGameAnimation && pause) {
                MessageManager.Instance.StopCountDown();
                // Set before OpenMenu so that the open handler pauses immediately instead of
                // gradually.
                applicationBeingPaused = true;
                MenuManager.Instance.OpenMenu(menuName, false);
	            }
	        }
	    }
        
        if (AudioManager.Instance.Pause){
        	if(pause){
        		AudioListener.volume = 0;
        	}else{
        		// Waits 3 frames after resuming before pausing the audio again.
        		yield return StartCoroutine(Util.WaitForFrames(3));
        		// Checks again because the pause flag can change during the wait.
        		if(AudioManager.Instance.Pause)
	        		AudioManager.Instance.PauseImmediate();
        	}
        }
        yield return 0;
        
    }
   
    private void OnDestroy()
    {
        MenuManager.Instance.MenuOpen -= HandleMenuManagerInstanceMenuOpen;
        MenuManager.Instance.MenuClose -= HandleMenuManagerInstanceMenuClose;

        if (GameManager.Instance != null)
        {
            GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
        }

        if (MessageManager.Instance != null)
        {
            MessageManager.Instance.CountdownFinished -= HandleCountdownOver;
            MessageManager.Instance.CountdownCanceled -= HandleCountdownOver;
        }
    }

    private void HandleLevelLoaded()
    {
        // A new level starts unpaused, so any recorded pause state is cleared.
        pauseStateBeforeMenuOpen = false;
    }

    protected virtual void HandleMenuManagerInstanceMenuOpen(MenuWindow obj)
    {
        if (!pauseStateBeforeMenuOpen && obj.name == menuName && MenuManager.Instance.WindowsInCycle == 0 && GameManager.Instance.GameState != GameState.EndGameScreen)
        {
            // Only record the pause before menu open state once, does not matter how many menus
            // are opened unless the player unpauses somehow
            pauseStateBeforeMenuOpen = GameManager.Instance.IsPaused && !MessageManager.Instance.CountDownRunning;
            // In case somehow a countdown is opened while a menu is already open
            MessageManager.Instance.StopCountDown();
            // Pause Level and AFTER pauseStateBeforeMenuOpen is set to true
            // Pause immediately if application is pausing
            if (applicationBeingPaused)
            {
                GameManager.Instance.PauseLevelImmediate();
                // Cleared here so that a later normal menu open uses the gradual pause.
                applicationBeingPaused = false;
            }
            else
            {
                GameManager.Instance.PauseLevel(true);
            }
        }
    }

    protected virtual void HandleMenuManagerInstanceMenuClose(MenuWindow obj)
    {
        if (GameManager.Instance != null && GameManager.Instance.GameState != GameState.EndGameScreen && MenuManager.Instance.WindowsInCycle == 0 && GameManager.Instance.IsPaused && obj.name == menuName)
        {
            if (!pauseStateBeforeMenuOpen)
            {
                // ...Resume if all gameplay pausing menus have been closed
                if (GameManager.Instance.GameState == GameState.Playing)
                {
                    MessageManager.Instance.CountdownFinished += HandleCountdownOver;
                    MessageManager.Instance.CountdownCanceled += HandleCountdownOver;
                    MessageManager.Instance.PlayCountDown();
                }
                else
                {
                    // Don't ever show countdown when leaving menu if enter and exit while not playing
                    GameManager.Instance.PauseLevel(false);
                }
            }
            pauseStateBeforeMenuOpen = false;
        }
    }

    private void HandleCountdownOver()
    {
        MessageManager.Instance.CountdownFinished -= HandleCountdownOver;
        MessageManager.Instance.CountdownCanceled -= HandleCountdownOver;
        GameManager.Instance.PauseLevel(false);
    }
}
