/*
 * Removes the Animation component from this GameObject once device performance is known. This
 * happens if the current device is in the devices list, or if the class check against
 * performanceClass passes. It reacts only to the initialization event, so a later class change
 * does not restore the animation.
 */
using UnityEngine;
using Performance;

public class DestroyAnimOnSpecifiedDevices : MonoBehaviour 
{
	
	private DisabledFunctionalityParams specifiedFunctionality;

	public PerformanceFunctionality functionalityType = PerformanceFunctionality.NONE;
	public DevicePerformanceClass performanceClass = DevicePerformanceClass.NONE;
	public iOSDeviceType[] devices;

	void Start()
	{
		DevicePerformance.Instance.PerformanceInitialized += HandleInitializedEvent;

		if(DevicePerformance.Instance.IsInitialized)
		{
			CheckDestroy();
		}
	}

	void OnDestroy()
	{
		DevicePerformance.Instance.PerformanceInitialized -= HandleInitializedEvent;
	}
	
	private void HandleInitializedEvent()
	{
		CheckDestroy();
	}

	/// <summary>
	/// Remote settings for the functionality replace the inspector device list, and the class list
	/// when one is present. This happens only when the remote settings define devices.
	/// </summary>
	private void CheckDestroy()
	{
		InitSpecifiedDevices();

		if(specifiedFunctionality.functionalityType != PerformanceFunctionality.NONE)
		{

			DisabledFunctionalityParams remoteSettings = DevicePerformance.Instance.GetRemoteSettings(specifiedFunctionality.functionalityType);
			Debug.Log(specifiedFunctionality.functionalityType + ":" + (remoteSettings == null));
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

		// Either check is enough. The inspector performanceClass is passed directly, alongside the
		// possibly remote-replaced class list.
		if(DevicePerformance.Instance.ContainsCurrentDevice(specifiedFunctionality) || DevicePerformance.Instance.ClassSlowerEqual(specifiedFunctionality, performanceClass))
		{
			Destroy(gameObject.GetComponent<Animation>());
		}
	}

	/// <summary>
	/// Built only once; later calls reuse it, so changes made to it at runtime persist. The devices
	/// array must be assigned, since its Length is read. Entries carry a null parameters dictionary
	/// because only membership matters here.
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
