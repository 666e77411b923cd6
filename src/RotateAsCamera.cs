/*
 * Each frame copies the car camera's world rotation onto this object when CameraSettingsManager
 * and its car camera exist.
 */
using UnityEngine;
using ParkingGame.Cameras;

public class RotateAsCamera : MonoBehaviour
{
    void Update()
    {
        if (CameraSettingsManager.Instance != null && CameraSettingsManager.Instance.CarCamera != null)
        {
            transform.rotation = CameraSettingsManager.Instance.CarCamera.transform.rotation;
        }
    }
}
