/*
 * Shows this object only while the selected vehicle type equals gameModeActive, checking at Start
 * and whenever the vehicle type changes.
 */
using UnityEngine;

public class ShowElementWithVehicle : MonoBehaviour {

    public VehicleType gameModeActive;

    void Start()
	{
		Settings.GameSettings.Instance.levelSettings.VehicleTypeChanged += HandleGameSettingsInstancelevelSettingsVehicleTypeChanged;
		SetObjectActive(Settings.GameSettings.Instance.levelSettings.VehicleType);
	}

	private void OnDestroy()
	{
		Settings.GameSettings.Instance.levelSettings.VehicleTypeChanged -= HandleGameSettingsInstancelevelSettingsVehicleTypeChanged;
	}
	
	private void HandleGameSettingsInstancelevelSettingsVehicleTypeChanged(VehicleType vehicleType)
	{
		SetObjectActive(vehicleType);
	}

    private void SetObjectActive(VehicleType vehicleType) {
        // SetActive(true) runs only when the object is inactive in the hierarchy, and
        // SetActive(false) only when its own flag is on.
        if (vehicleType == gameModeActive && !gameObject.activeInHierarchy) {
            gameObject.SetActive(true);
        }
		else if (vehicleType != gameModeActive && gameObject.activeSelf) {
            gameObject.SetActive(false);
        }
    }
}
