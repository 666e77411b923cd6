using ParkingGame.GameConfiguration;

namespace ParkingGame.Levels
{
	/// <summary>
	/// How the level clock runs: up or down, and what happens when a counted-down time runs out.
	/// </summary>
	public class TimeSettings
	{
		public TimeSettings()
		{
			this.TimeFlow = TimeFlow.Decrease;
			this.TimeoutBehaviour = TimeoutBehaviour.EndGame;
		}

		public TimeFlow TimeFlow { get; set; }

		public TimeoutBehaviour TimeoutBehaviour { get; set; }
	}
}
