using System.Collections.Generic;
using System.Linq;
using DataManagement;
using ParkingGame.GameConfiguration;

namespace ParkingGame.Levels
{
	/// <summary>
	/// Reads the level lists from the game config and each level's data from Resources/Levels/&lt;mode&gt;/&lt;level&gt;.
	/// </summary>
	public class LevelDataManager : XMLResourcesDataManager
	{
		private static LevelDataManager instance;

		public static LevelDataManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LevelDataManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// Level names of a mode in config order; an unknown mode has none.
		/// </summary>
		public string[] GetLevelList(GameMode gameMode)
		{
			GameModeConfig modeConfig;
			Dictionary<GameMode, GameModeConfig> modes = GameConfigDataManager.Instance.Config.ModeConfigs;
			if (modes != null && modes.TryGetValue(gameMode, out modeConfig) && modeConfig.LevelsConfig != null)
			{
				return modeConfig.LevelsConfig.Keys.ToArray();
			}
			return new string[0];
		}

		public LevelData LoadLevelData(GameMode gameMode, string levelName)
		{
			return LoadData<LevelData>("Levels/" + gameMode + "/" + levelName);
		}

		/// <summary>
		/// The vehicle's own data of the level, Resources/Levels/&lt;mode&gt;/&lt;vehicle&gt;/&lt;level&gt;, where it has one (the
		/// airplane takes off, passes its waypoints in the air and lands), else the level's.
		/// </summary>
		public LevelData LoadLevelData(GameMode gameMode, string levelName, VehicleType vehicleType)
		{
			return LoadData<LevelData>("Levels/" + gameMode + "/" + vehicleType + "/" + levelName) ?? LoadLevelData(gameMode, levelName);
		}
	}
}
