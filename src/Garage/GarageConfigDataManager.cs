using DataManagement;

namespace Garage
{
	/// <summary>
	/// Holds the garage config: the player's saved one from the prefs store, or on a first run the one shipped
	/// in Resources/GarageConfig (the vehicles with their upgrade limits and the vehicle chosen first).
	/// Save writes the current choices back, so the vehicle, its colour and its upgrade level persist.
	/// </summary>
	public class GarageConfigDataManager : DocsDataManager
	{
		public static readonly string ConfigPath = "GarageConfig";

		private static GarageConfigDataManager instance;

		public static GarageConfigDataManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GarageConfigDataManager();
					instance.Config = instance.LoadData<GarageConfig>(ConfigPath)
						?? new XMLResourcesDataManager().LoadData<GarageConfig>(ConfigPath)
						?? new GarageConfig();
				}
				return instance;
			}
		}

		public GarageConfig Config { get; private set; }

		public void Save()
		{
			SaveData(ConfigPath, Config);
		}
	}
}
