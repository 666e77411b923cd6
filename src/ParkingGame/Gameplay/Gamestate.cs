/*
 * Declares nine game states valued 0 to 8 in declaration order.
 */
namespace ParkingGame.Gameplay
{
	public enum GameState
	{
		LoadingUnityScene,
		LoadingLevel,
		RestartingLevel,
		WaitingForPlayer,
		Playing,
		CheckingContinue,
		EndGameAnimation,
		EndGameScreen,
		EndGameStory,
	}
}
