/*
 * Lets the flight level end only after FinishGameWithSuccess sets a flag that CanEndGame reports,
 * and the flag clears on each game restart. Start registers with FlightManager and subscribes to
 * restarts.
 */
using UnityEngine;

public class FlightFinishMonitor : ParkingGame.Levels.GameFinishMonitor
{
    private bool endGame;

    private void Start()
    {
        FlightManager.Instance.finishMonitor = this;
        ParkingGame.Gameplay.GameManager.Instance.GameRestart += HandleGameRestart;
    }

    private void HandleGameRestart()
    {
        endGame = false;
    }

    protected override void OnDestroy()
    {
        // The handler is only removed if the game manager still exists at destroy time.
        if (ParkingGame.Gameplay.GameManager.Instance != null)
        {
            ParkingGame.Gameplay.GameManager.Instance.GameRestart -= HandleGameRestart;
        }
    }

    protected override bool CanEndGame()
    {
        return endGame;
    }

    public void FinishGameWithSuccess()
    {
        endGame = true;
    }
}
