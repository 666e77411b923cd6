/*
 * Switches the camera on this GameObject between a skybox and a flat color background according to
 * device performance. Awake hooks performance-class changes plus initialization and refresh
 * events, and applies the setting at once if initialization has already finished. OnDestroy
 * unhooks the same handlers. Every trigger runs SetSkybox, which lazily builds the
 * inspector-configured rules, overlays any remote settings, then tests the current device.
 */
using UnityEngine;
using Performance;

public class DisableSkyboxOnDevices : MonoBehaviour
{    DisabledFunctionalityParams specifiedFunctionalityParams;
    public DevicePerformanceClass disabledPerformanceClass;
    public iOSDeviceType[] disabledDevices;
    void Awake()
    {
        DevicePerformance.Instance.PerformanceClassChanged += HandlePerformanceClassChanged;
        ApplicationInitialization.InitializedEvent += HandleInitializedEvent;
        ApplicationInitialization.Refresh += HandleInitializedEvent;

        // Without this check, a component created after initialization would keep its default
        // background until the next refresh or class change.
        if (ApplicationInitialization.IsInitialized)
        {
            SetSkybox();
        }
    }
    void OnDestroy()
    {
        ApplicationInitialization.Refresh -= HandleInitializedEvent;
        ApplicationInitialization.InitializedEvent -= HandleInitializedEvent;
        if (DevicePerformance.Instance != null)
            DevicePerformance.Instance.PerformanceClassChanged -= HandlePerformanceClassChanged;
    }
    void HandleInitializedEvent()
    {
        SetSkybox();
    }
    void HandlePerformanceClassChanged()
    {
        SetSkybox();
    }
    void SetSkybox()
    {
        InitSpecifiedDevices();
        DisabledFunctionalityParams remoteSettings = DevicePerformance.Instance.GetRemoteSettings(specifiedFunctionalityParams.functionalityType);
        // Remote values overwrite the cached fields for good, so a later call with no remote
        // settings still uses the last remote lists, not the inspector ones.
        if (remoteSettings != null && (remoteSettings.DevicesDefined || remoteSettings.ClassDefined))
        {
            if (remoteSettings.DevicesDefined)
                specifiedFunctionalityParams.deviceParams = remoteSettings.deviceParams;
            if (remoteSettings.ClassDefined)
                specifiedFunctionalityParams.classParams = remoteSettings.classParams;
        }
        // A match from either check forces the color background; otherwise the skybox is restored,
        // and only assigned when it differs.
        if (DevicePerformance.Instance.ContainsCurrentDevice(specifiedFunctionalityParams) || DevicePerformance.Instance.ClassSlowerEqual(specifiedFunctionalityParams, disabledPerformanceClass))
        {
            GetComponent<Camera>().clearFlags = CameraClearFlags.Color;
        }
        else if (GetComponent<Camera>().clearFlags != CameraClearFlags.Skybox)
            GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
    }
    void InitSpecifiedDevices()
    {
        // The rules are built only once, so later edits to disabledDevices or
        // disabledPerformanceClass are not picked up, and disabledDevices must be non-null.
        if (specifiedFunctionalityParams == null)
        {
            specifiedFunctionalityParams = new DisabledFunctionalityParams();
            specifiedFunctionalityParams.functionalityType = PerformanceFunctionality.SKYBOX;
            specifiedFunctionalityParams.classParams = new DisabledClassParam[] { new DisabledClassParam(disabledPerformanceClass) };
            specifiedFunctionalityParams.deviceParams = new DisabledDeviceParam[disabledDevices.Length];
            for (int i = 0; i < disabledDevices.Length; i++)
                specifiedFunctionalityParams.deviceParams[i] = new DisabledDeviceParam(disabledDevices[i]);
        }
    }


}
