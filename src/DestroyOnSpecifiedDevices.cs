/*
 * Hides this GameObject on matching devices or performance classes, and re-evaluates on both
 * initialization and class-change events, so the decision can reverse. A match deactivates the
 * GameObject. For MIRRORS it also sets forceMirrorOff on an EnableInCabView component when one is
 * present. A non-match reactivates the GameObject, except for MIRRORS, where it only clears
 * forceMirrorOff. The handlers stay subscribed while the object is inactive, because OnDestroy is
 * not called on deactivation, so a later class change can bring it back.
 */
using UnityEngine;
using Performance;

public class DestroyOnSpecifiedDevices : MonoBehaviour 
{
    private DisabledFunctionalityParams specifiedFunctionality;

	public PerformanceFunctionality functionalityType = PerformanceFunctionality.NONE;
	public DevicePerformanceClass performanceClass = DevicePerformanceClass.NONE;
	public iOSDeviceType[] devices;

	void Start()
	{
		DevicePerformance.Instance.PerformanceInitialized += HandleInitializedEvent;
		DevicePerformance.Instance.PerformanceClassChanged += HandlePerformanceClassChanged;

		if(DevicePerformance.Instance.IsInitialized)
		{
			CheckDestroy();
		}
	}

	private void HandlePerformanceClassChanged()
	{
		CheckDestroy();
	}

	void OnDestroy()
	{
		DevicePerformance.Instance.PerformanceInitialized -= HandleInitializedEvent;
		DevicePerformance.Instance.PerformanceClassChanged -= HandlePerformanceClassChanged;
	}
	
	private void HandleInitializedEvent()
	{
		CheckDestroy();
	}

	/// <summary>
	/// Remote settings for a non-NONE functionality replace the device list, and the class list
	/// when remote classes exist. This happens only when the remote settings define devices.
	/// </summary>
	private void CheckDestroy()
	{
		InitSpecifiedDevices();

		if(specifiedFunctionality.functionalityType != PerformanceFunctionality.NONE)
		{

			DisabledFunctionalityParams remoteSettings = DevicePerformance.Instance.GetRemoteSettings(specifiedFunctionality.functionalityType);
			if(remoteSettings != null && remoteSettings.DevicesDefined)
			{				
				if(remoteSettings.DevicesDefined)
				{
					specifiedFunctionality.deviceParams = remoteSettings.deviceParams;
				}
				if(remoteSettings.ClassDefined)
				{
					specifiedFunctionality.classParams = remoteSettings.classParams;
				}
			}
		}

		// Either a listed current device or a passing class check against the inspector
		// performanceClass counts as a match.
		if(DevicePerformance.Instance.ContainsCurrentDevice(specifiedFunctionality) || DevicePerformance.Instance.ClassSlowerEqual(specifiedFunctionality, performanceClass))
		{
            gameObject.SetActive(false);
            // Force mirrors off for performance/disabling feature
            if(functionalityType == PerformanceFunctionality.MIRRORS)
            {
                EnableInCabView cabView = GetComponent<EnableInCabView>();
                if(cabView)
                {
                    cabView.forceMirrorOff = true;
                }
            }
		}
        else
        {
            // For MIRRORS the active state is left as it is and only the flag is released.
            if(functionalityType == PerformanceFunctionality.MIRRORS)
            {
                EnableInCabView cabView = GetComponent<EnableInCabView>();
                if(cabView)
                {
                    cabView.forceMirrorOff = false;
                }
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
	}

	/// <summary>
	/// Created once and reused by every later check, including class-change re-evaluations. The
	/// devices array must be assigned.
	/// </summary>
	void InitSpecifiedDevices()
	{
		if(specifiedFunctionality == null)
		{
			specifiedFunctionality = new DisabledFunctionalityParams();
			specifiedFunctionality.functionalityType = functionalityType;
			specifiedFunctionality.classParams = new DisabledClassParam[]{new DisabledClassParam(performanceClass, null)};
			specifiedFunctionality.deviceParams = new DisabledDeviceParam[devices.Length];
			for(int i = 0; i < devices.Length; ++i)
			{
				specifiedFunctionality.deviceParams[i] = new DisabledDeviceParam(devices[i], null);
			}
		}
	}
}
