using UnityEngine;

namespace ParkingGame.Levels
{
	/// <summary>
	/// A level's own settings: where the vehicle starts, where it must park, and the time it has.
	/// A TargetTime of zero or less means the level has no time limit.
	/// </summary>
	public class LevelSettings
	{
		public LevelSettings()
		{
			this.ParkingSize = new Vector3(3f, 2f, 5f);
		}

		public float TargetTime { get; set; }

		public Vector3 StartPosition { get; set; }

		public float StartRotation { get; set; }

		public Vector3 ParkingPosition { get; set; }

		public float ParkingRotation { get; set; }

		/// <summary>
		/// Size of the parking place; the vehicle's position must lie inside it.
		/// </summary>
		public Vector3 ParkingSize { get; set; }
	}
}
