using ParkingGame.Gameplay;
using UnityEngine;

namespace ParkingGame.Levels
{
	/// <summary>
	/// Lets a level decide itself when its round is won: while one is in the scene, the game manager no longer ends
	/// the round on parking, and the round finishes once CanEndGame says so.
	/// </summary>
	public abstract class GameFinishMonitor : MonoBehaviour
	{
		protected virtual void Update()
		{
			if (GameManager.Instance != null && GameManager.Instance.IsGameStarted && CanEndGame())
			{
				GameManager.Instance.EndGame(GameResult.Finished);
			}
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual bool CanEndGame()
		{
			return false;
		}
	}
}
