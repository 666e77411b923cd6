using ParkingGame.Scoring;
using UnityEngine;

namespace ParkingGame.Gameplay
{
	/// <summary>
	/// The round's end window: when the round ends it opens its menu and shows the result on the window's displays:
	/// the stars earned of the most (StarDisplay, titled finishedTitle or failedTitle), the scored time and the points.
	/// </summary>
	public class GameEndScreen : MonoBehaviour
	{
		public string menuName = "GameEnd";
		public string finishedTitle = "PARKED!";
		public string failedTitle = "FAILED";
		public StarDisplay stars;
		public exSpriteFont time;
		public exSpriteFont score;

		private void Awake()
		{
			GameManager.Instance.GameFinished += HandleGameFinished;
		}

		private void OnDestroy()
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.GameFinished -= HandleGameFinished;
			}
		}

		private void HandleGameFinished()
		{
			IScore result = GameManager.Instance.Score;
			MenuManager.Instance.OpenMenu(menuName, false);
			stars.Title = GameManager.Instance.GameResult == GameResult.Finished ? finishedTitle : failedTitle;
			stars.StarMax = TimeScore.MaxStars;
			stars.StarCount = result.StarCount;
			time.text = TextUtils.TimeFormater(result.ScoredTime);
			score.text = TextUtils.IntFormater(result.finalScore);
		}
	}
}
