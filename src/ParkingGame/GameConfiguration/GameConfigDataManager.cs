using DataManagement;
using Settings;

namespace ParkingGame.GameConfiguration
{
	/// <summary>
	/// Loads the game config (modes, their levels and custom parameters) once from Resources/GameConfig.
	/// </summary>
	public class GameConfigDataManager : XMLResourcesDataManager
	{
		public static readonly string ConfigPath = "GameConfig";

		private static GameConfigDataManager instance;

		public static GameConfigDataManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameConfigDataManager();
					instance.Config = instance.LoadData<GameConfig>(ConfigPath) ?? new GameConfig();
					ApplicationInitialization.Initialize();
				}
				return instance;
			}
		}

		public GameConfig Config { get; private set; }

		/// <summary>
		/// Config of the mode chosen in the settings, or null when the config has none for it.
		/// </summary>
		public GameModeConfig ModeConfig
		{
			get
			{
				GameModeConfig modeConfig;
				if (Config.ModeConfigs != null && Config.ModeConfigs.TryGetValue(GameSettings.Instance.levelSettings.GameMode, out modeConfig))
				{
					return modeConfig;
				}
				return null;
			}
		}
	}
}
