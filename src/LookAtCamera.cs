/*
 * Turns the object each frame to face the car camera's position when CameraSettingsManager and its
 * car camera exist; otherwise the rotation stays as it is.
 */
using UnityEngine;
using ParkingGame.Cameras;

public class LookAtCamera : MonoBehaviour
{
    Vector3 cameraPosition;

    void Start()
    { 
    }

    void Update()
    {
        if (CameraSettingsManager.Instance != null && CameraSettingsManager.Instance.CarCamera != null)
        {
            cameraPosition = CameraSettingsManager.Instance.CarCamera.transform.position;
            transform.LookAt(cameraPosition);    
        }
    }
}
