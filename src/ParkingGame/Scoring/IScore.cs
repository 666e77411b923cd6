using ParkingGame.GameConfiguration;


namespace ParkingGame.Scoring
{
	// The goal of the IScore interface is to generalize the scoring system used in the game without having to downcast
	// in the context the score is retrieved from. The interface imposes no implementation constraints.
	public interface IScore
	{
		// The final score value that the player achieves at the end of the game.
		int finalScore { get; set; }

		// Whether or not the player has set a new highest score value.
		bool isHighscore { get; set; }

		// Whether or not the player is the first to reach that score.
		bool isFirst { get; set; }

		// Whether or not the player has reached the highest star count.
		bool AllStars { get; }

		// The amount of stars the player has earned. 
		int StarCount { get; }

		// The amount of time scored. This can be used to calculate time based star counts.
		float ScoredTime { get; }
		
		// Calculate the points that the player has earned.
		void CalculatePoints();

		// Calculate the stars limit score
		float CalculateStarsLimit();
		
		// Calculate the amount of stars that the player has earned.
		int CalculateStarsCount();
		
		// Calculate the amount of time scored.
		int CalculateTimeScore();
	}
}
