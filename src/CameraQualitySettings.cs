/*
 * On Awake, caps the frame rate at 30 and, when the test flag is set, cuts view distance.
 */
using UnityEngine;

public class CameraQualitySettings : MonoBehaviour {

    public bool checkForTestSlowDevice;
    

    void Awake()
    {        

        if (IsDevideSlow())
        {
            // Needs a Camera on this same object.
            gameObject.GetComponent<Camera>().farClipPlane = 1200;
        }

        Application.targetFrameRate = 30;
    }
    
    private bool IsDevideSlow()
    {
        return checkForTestSlowDevice;
    }

}
