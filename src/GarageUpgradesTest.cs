/*
 * Draws an IMGUI overlay that shows the current level's vehicle type with its upgrade level
 * against its maximum, plus "-" and "+" buttons. A button downgrades or upgrades that vehicle type
 * and restarts the level. This happens only while a GameManager exists in the WaitingForPlayer or
 * Playing state, and only when the upgrade call returns true.
 */
using UnityEngine;

public class GarageUpgradesTest : MonoBehaviour
{
    void OnGUI()
    {
        // Reads the configuration twice, once for the current level and once for the maximum, on
        // every OnGUI pass. The label sits at 60% of the screen width across the top tenth.
        GUI.Label(new Rect(Screen.width * 0.6f, 0, Screen.width * 0.2f, Screen.height * 0.1f), Settings.GameSettings.Instance.levelSettings.VehicleType + ": " + Garage.GarageConfigDataManager.Instance.Config.GetSerializableParameters(Settings.GameSettings.Instance.levelSettings.VehicleType).upgradeLevel + 
            "/" + Garage.GarageConfigDataManager.Instance.Config.GetSerializableParameters(Settings.GameSettings.Instance.levelSettings.VehicleType).maxUpgradeLevel);
        // GUI.Button returns true only on the click event, although OnGUI runs several times per
        // frame.
        if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.1f, Screen.width * 0.1f, Screen.height * 0.1f), "-"))
        {
            if (ParkingGame.Gameplay.GameManager.Instance)
            {
                if (ParkingGame.Gameplay.GameManager.Instance.GameState == ParkingGame.Gameplay.GameState.WaitingForPlayer || ParkingGame.Gameplay.GameManager.Instance.GameState == ParkingGame.Gameplay.GameState.Playing)
                {
                    // The level restarts only when DowngradeVehicle returns true, so a refused
                    // change leaves the running level untouched.
                    if (Garage.GarageUpgrades.DowngradeVehicle(Settings.GameSettings.Instance.levelSettings.VehicleType))
                        ParkingGame.Gameplay.GameManager.Instance.RestartLevel();
                }
            }
        }
        // The "+" button sits directly right of "-" and has the same state guard.
        if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.1f, Screen.width * 0.1f, Screen.height * 0.1f), "+"))
        {
            if (ParkingGame.Gameplay.GameManager.Instance)
            {
                if (ParkingGame.Gameplay.GameManager.Instance.GameState == ParkingGame.Gameplay.GameState.WaitingForPlayer || ParkingGame.Gameplay.GameManager.Instance.GameState == ParkingGame.Gameplay.GameState.Playing)
                {
                    if (Garage.GarageUpgrades.UpgradeVehicle(Settings.GameSettings.Instance.levelSettings.VehicleType))
                        ParkingGame.Gameplay.GameManager.Instance.RestartLevel();
                }
            }
        }
    }
}
