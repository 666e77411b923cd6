/*
 * Declares game results; LevelCompleted aliases Finished, so both equal 0.
 */
namespace ParkingGame.Gameplay
{
	public enum GameResult
	{
		Finished,
		Failed,
		LevelCompleted = Finished,
	}
}
