using UnityEngine;

namespace ParkingGame.Scoring
{
	/// <summary>
	/// Score of a round from the time it took (elapsed plus penalty) against the level's time limit:
	/// a failed round earns no stars; a finished one earns three within half the limit, two within three quarters,
	/// otherwise one. Points are 100 per star plus 10 per second left.
	/// </summary>
	public class TimeScore : IScore
	{
		/// <summary>
		/// Limit used for levels without a time limit.
		/// </summary>
		public const float DefaultStarsLimit = 60f;

		public const int MaxStars = 3;

		private readonly bool finished;
		private readonly float targetTime;
		private int starCount;

		public TimeScore(bool finished, float scoredTime, float targetTime)
		{
			this.finished = finished;
			this.ScoredTime = scoredTime;
			this.targetTime = targetTime;
			this.starCount = CalculateStarsCount();
			CalculatePoints();
		}

		public int finalScore { get; set; }

		public bool isHighscore { get; set; }

		public bool isFirst { get; set; }

		public bool AllStars
		{
			get { return starCount == MaxStars; }
		}

		public int StarCount
		{
			get { return starCount; }
		}

		public float ScoredTime { get; private set; }

		public void CalculatePoints()
		{
			finalScore = finished ? starCount * 100 + CalculateTimeScore() : 0;
		}

		public float CalculateStarsLimit()
		{
			return targetTime > 0f ? targetTime : DefaultStarsLimit;
		}

		public int CalculateStarsCount()
		{
			if (!finished)
			{
				return 0;
			}
			float limit = CalculateStarsLimit();
			if (ScoredTime <= limit * 0.5f)
			{
				return 3;
			}
			if (ScoredTime <= limit * 0.75f)
			{
				return 2;
			}
			return 1;
		}

		public int CalculateTimeScore()
		{
			return Mathf.Max(0, Mathf.FloorToInt((CalculateStarsLimit() - ScoredTime) * 10f));
		}
	}
}
