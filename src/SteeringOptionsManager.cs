using System;
using ParkingGame.VehicleSettings;
using PluginAgents;
using UnityEngine;

/// <summary>
/// One steering setup (per kind of vehicle); settings such as the wheel sensitivity are kept per
/// setup name.
/// </summary>
[Serializable]
public class SteeringSetup
{
	public SteeringSetupName setupName;
}

/// <summary>
/// Knows the current steering type and the steering setup of the loaded vehicle; LoadSteeringSetup
/// switches the setup and raises SteeringSetupLoaded so per-setup settings are read again.
/// </summary>
public class SteeringOptionsManager : MonoBehaviour
{
	public static SteeringOptionsManager Instance { get; private set; }

	public event Action SteeringSetupLoaded;

	public SteeringSetup[] setups = new SteeringSetup[0];

	public SteeringSetup CurrentSteeringSetup { get; private set; }

	/// <summary>
	/// The steering type of SteeringButtonsControll, or the saved one without it.
	/// </summary>
	public int CurrentType
	{
		get
		{
			if (SteeringButtonsControll.Instance != null)
			{
				return SteeringButtonsControll.Instance.CurrentType;
			}
			return RemotePrefsAgent.GetInt(PrefNamesInt.SteeringType.ToString(), (int)SteeringType.buttons + 1);
		}
	}

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Loads the setup of the current vehicle's steering settings; the default settings' where no vehicle has set
	/// its own (the menu).
	/// </summary>
	void Start()
	{
		VehicleSettingsManager settings = VehicleSettingsManager.Instance;
		LoadSteeringSetup((settings != null && settings.CurrentVehicleSettings != null ? settings.CurrentVehicleSettings.SteeringSettings : new VehicleSteeringSettings()).SteeringSetup);
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void LoadSteeringSetup(SteeringSetupName setupName)
	{
		CurrentSteeringSetup = Array.Find(setups, s => s != null && s.setupName == setupName);
		if (CurrentSteeringSetup == null)
		{
			CurrentSteeringSetup = new SteeringSetup { setupName = setupName };
		}
		if (SteeringSetupLoaded != null) SteeringSetupLoaded();
	}
}
