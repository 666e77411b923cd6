/*
 * Switches which lighting GameObject is active according to a per-device or per-performance-class
 * setting. The base class first calls InitFunctionalityParams, which turns the inspector lists
 * perClassParams and perDeviceParams into local fallback parameters. It then passes whichever
 * dictionary it picks, remote or local, to SetParameters. SetParameters reads a LightingType name
 * from that dictionary and enables only the lightingObjects entries of that type.
 * LightingType.NONE turns every entry off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Performance;

public class ChangeLightingOnTargetPerformance : ChangeParametersOnTargetPerformanceBaseClass
{
	/// <summary>
	/// Returns true only when the dictionary holds a key equal to the functionality name in lower
	/// case, and its value is an exact, case-sensitive LightingType member name. A false result
	/// lets the base class fall back to class-level parameters.
	/// </summary>
	protected override bool SetParameters(Dictionary<string, string> parameters)
    {
        bool paramFound = false;
        if(parameters != null && parameters.Count > 0)
        {
            Debug.Log("LightingParameters.Count : " + parameters.Count);
            string lightingTypeStr;
            // The key has the same lower-case form that InitFunctionalityParams writes, so local
            // and remote dictionaries are read the same way.
            if(parameters.TryGetValue(functionality.ToString().ToLower(), out lightingTypeStr) && Enum.IsDefined(typeof(LightingType), lightingTypeStr))
            {
                LightingType lightingTypeVal = (LightingType)Enum.Parse(typeof(LightingType), lightingTypeStr);
                // NONE turns off every listed object, including entries whose own lightingType is
                // NONE.
                if(lightingTypeVal == LightingType.NONE)
                {
                   for(int i = 0; i < lightingObjects.Count; ++i)
                   { 
                       if(lightingObjects[i].lightingObject != null)
                       {
                           lightingObjects[i].lightingObject.SetActive(false);
                       }
                   }
                }
                else
                {
                    // Each entry is active exactly when its type equals the chosen type, so
                    // several entries sharing that type are all enabled. Entries with no
                    // GameObject assigned are skipped.
                    for(int i = 0; i < lightingObjects.Count; ++i)
                    {
                        if(lightingObjects[i].lightingType != lightingTypeVal)
                        {
                            if(lightingObjects[i].lightingObject != null)
                            {
                                lightingObjects[i].lightingObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if(lightingObjects[i].lightingObject != null)
                            {
                                lightingObjects[i].lightingObject.SetActive(true);
                            }
                        }
                    }
                }
                // Set even if no entry matched the chosen type; the parameter counts as applied.
                paramFound = true;
            }
        }
        return paramFound;
    }

    /// <summary>
    /// Rebuilds localParameters on every call. Each class or device entry gets a one-pair
    /// dictionary that maps the lower-case functionality name to the lighting type name, which is
    /// the format SetParameters expects.
    /// </summary>
    protected override void InitFunctionalityParams(PerformanceFunctionality func)
    {
        localParameters = new Performance.DisabledFunctionalityParams();
        localParameters.functionalityType = func;
        // When a list is empty its array stays null, so ClassDefined or DevicesDefined reports
        // false for the local settings.
        if(perClassParams.Count > 0)
        {
            localParameters.classParams = new DisabledClassParam[perClassParams.Count];
            for(int i = 0; i < perClassParams.Count; ++i)
            {
                localParameters.classParams[i] = new DisabledClassParam();
                localParameters.classParams[i].performanceClass = perClassParams[i].devicePerformanceClass;
                localParameters.classParams[i].parameters = new Dictionary<string, string>();
                localParameters.classParams[i].parameters[func.ToString().ToLower()] = perClassParams[i].lightingType.ToString();
            }
        }
        if( perDeviceParams.Count > 0)
        {
            localParameters.deviceParams = new DisabledDeviceParam[perDeviceParams.Count];
            for(int i = 0; i < perDeviceParams.Count; ++i)
            {
                localParameters.deviceParams[i] = new DisabledDeviceParam();
                // Stores the enum name, which GetParamsForCurrentDevice compares against the
                // current device's string identifier.
                localParameters.deviceParams[i].deviceIdentifier = perDeviceParams[i].deviceType.ToString();
                localParameters.deviceParams[i].parameters = new Dictionary<string, string>();
                localParameters.deviceParams[i].parameters[func.ToString().ToLower()] = perDeviceParams[i].lightingType.ToString();
            }
        }
    }

    /// <summary>
    /// Inspector-edited fallback lighting per performance class. It is used only when remote
    /// settings define no classes.
    /// </summary>
    public List<PerClassLighting> perClassParams = new List<PerClassLighting>();
    /// <summary>
    /// Inspector-edited fallback lighting per device type. It is checked before the class fallback.
    /// </summary>
    public List<PerDeviceLighting> perDeviceParams = new List<PerDeviceLighting>();
    [Serializable]
    public class LightingHelperClass
    {
        public LightingType lightingType;
        public GameObject lightingObject;
    }
    /// <summary>
    /// Candidate lighting setups. Only those whose lightingType matches the chosen value stay
    /// active.
    /// </summary>
    public List<LightingHelperClass> lightingObjects = new List<LightingHelperClass>();
}

[Serializable]
public class  PerClassLighting
{
    public Performance.DevicePerformanceClass devicePerformanceClass;
    public LightingType lightingType;
}
[Serializable]
public class PerDeviceLighting
{
    public Performance.iOSDeviceType deviceType;
    public LightingType lightingType;
}
