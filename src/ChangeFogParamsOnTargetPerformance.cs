/*
 * Holds fog start and end distances for each performance class and each iOS device type, as set in
 * the inspector, and applies them to the scene fog. InitFunctionalityParams turns each configured
 * entry into a string dictionary stored on localParameters. SetParameters reads such a dictionary
 * back and writes the parsed values to RenderSettings. Awake sets functionality to camera settings
 * before calling base.Awake, so the value is in place when the base setup runs.
 */
using System.Collections.Generic;
using Performance;
using UnityEngine;

public class ChangeFogParamsOnTargetPerformance : ChangeParametersOnTargetPerformanceBaseClass
{

    [System.Serializable]
    public class FogClassParameters
    {
        public DevicePerformanceClass devicePerformance;
        public float minDistance;
        public float maxDistance;
    }

    [System.Serializable]
    public class FogDeviceParameters
    {
        public iOSDeviceType deviceType;
        public float minDistance;
        public float maxDistance;
    }

    /// <summary>
    /// Each element becomes one class or device entry in localParameters, in the same order. An
    /// empty array leaves that part of localParameters unassigned.
    /// </summary>
    public FogClassParameters[] cameraClassParameters;
    public FogDeviceParameters[] cameraDeviceParameters;

    /// <summary>
    /// These keys are written by InitFunctionalityParams and read by SetParameters, so the two must
    /// stay identical.
    /// </summary>
    readonly string minDistanceParamName = "minDistance";
    readonly string maxDistanceParamName = "maxDistance";

    protected override void Awake()
    {
        functionality = PerformanceFunctionality.CAMERA_SETTINGS;
        base.Awake();
    }

    protected override bool SetParameters(Dictionary<string, string> parameters)
    {
        var result = false;
        Debug.Log("params is null " + (parameters == null));
        if (parameters != null)
        {
            Debug.Log("parameters.Count " + parameters.Count);
        }
        // A null or empty dictionary returns false and leaves the fog untouched.
        if (parameters != null && parameters.Count > 0)
        {
            string stringValue;
            float floatValue;
            // Each key is handled on its own, so a dictionary holding only one valid distance
            // still changes that one. A missing key or a text that does not parse as a float skips
            // that setting.
            if (parameters.TryGetValue(minDistanceParamName, out stringValue) &&
                float.TryParse(stringValue, out floatValue)) 
            {
                Debug.Log("SETTING fogStartDistance " + floatValue);
                RenderSettings.fogStartDistance = floatValue;
                // The result is true if at least one of the two distances was applied.
                result = true; 
            }

            if (parameters.TryGetValue(maxDistanceParamName, out stringValue) &&
                float.TryParse(stringValue, out floatValue)) 
            {
                Debug.Log("SETTING fogStartDistance " + floatValue);
                RenderSettings.fogEndDistance = floatValue;
                result = true; 
            }

        }
        return result;
    }

    protected override void InitFunctionalityParams(PerformanceFunctionality func)
    {
        localParameters = new DisabledFunctionalityParams();
        localParameters.functionalityType = func;
        if (cameraClassParameters.Length > 0)
        {
            localParameters.classParams = new DisabledClassParam[cameraClassParameters.Length];
            for (int i = 0; i < cameraClassParameters.Length; i++)
            {
                localParameters.classParams[i] = new DisabledClassParam();
                localParameters.classParams[i].performanceClass = cameraClassParameters[i].devicePerformance;
                localParameters.classParams[i].parameters    = new Dictionary<string, string>();
                // Distances are stored as text with two decimals, so 12.5 becomes "12.50", which
                // SetParameters parses back to 12.5.
                localParameters.classParams[i].parameters[minDistanceParamName] = cameraClassParameters[i].minDistance.ToString("F2");
                localParameters.classParams[i].parameters[maxDistanceParamName] = cameraClassParameters[i].maxDistance.ToString("F2");
                
            }
        }

        if (cameraDeviceParameters.Length > 0)
        {
            localParameters.deviceParams = new DisabledDeviceParam[cameraDeviceParameters.Length];
            for (int i = 0; i < cameraDeviceParameters.Length; i++)
            {
                localParameters.deviceParams[i] = new DisabledDeviceParam();
                // A device is identified by its enum name, so the match relies on the same name
                // being supplied for the running device.
                localParameters.deviceParams[i].deviceIdentifier = cameraDeviceParameters[i].deviceType.ToString();
                localParameters.deviceParams[i].parameters    = new Dictionary<string, string>();
                localParameters.deviceParams[i].parameters[minDistanceParamName] = cameraDeviceParameters[i].minDistance.ToString("F2");
                localParameters.deviceParams[i].parameters[maxDistanceParamName] = cameraDeviceParameters[i].maxDistance.ToString("F2");

            }
        }
    }

}
