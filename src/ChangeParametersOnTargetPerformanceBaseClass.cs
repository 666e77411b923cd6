/*
 * Shared base for components that pick parameters by device performance. In Awake it subscribes to
 * the DevicePerformance initialization and class-change events, and applies parameters at once if
 * initialization has already happened. Each application first looks for device-specific
 * parameters, then for class parameters. Remote settings are preferred over the subclass's
 * localParameters at each stage. Subclasses supply InitFunctionalityParams to fill localParameters
 * and SetParameters to apply a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using Performance;

public abstract class ChangeParametersOnTargetPerformanceBaseClass : MonoBehaviour
{
    protected DisabledFunctionalityParams localParameters;
    protected virtual void Awake()
    {
        DevicePerformance.Instance.PerformanceInitialized += HandlePerformanceInitializedEvent;
        DevicePerformance.Instance.PerformanceClassChanged += HandlePerformanceClassChanged;
        if(DevicePerformance.Instance.IsInitialized)
        {
            ChangeParameters(functionality);
        }
    }

    protected virtual void OnDestroy()
    {
        DevicePerformance.Instance.PerformanceInitialized -= HandlePerformanceInitializedEvent;
        DevicePerformance.Instance.PerformanceClassChanged -= HandlePerformanceClassChanged;
    }

    protected virtual void HandlePerformanceClassChanged()
    {
        ChangeParameters(functionality);
    }

    private void HandlePerformanceInitializedEvent()
    {
        ChangeParameters(functionality);
    }

    /// <summary>
    /// A remote "devices=clear" makes DevicesDefined true while deviceParams is null. The remote
    /// lookup then returns null, so local device settings are skipped and the class stage decides.
    /// </summary>
    private void ChangeParameters(PerformanceFunctionality func)
    {
        // Must run first, because both fallback branches below read localParameters.
        InitFunctionalityParams(func);
        bool valueReacquired = false;
        DisabledFunctionalityParams retVal = DevicePerformance.Instance.GetRemoteSettings(func);
        DisabledDeviceParam remoteVar = null;
        if(retVal != null && retVal.DevicesDefined)
        {
            remoteVar = retVal.GetParamsForCurrentDevice();
        }
        else
        {
            remoteVar = localParameters.GetParamsForCurrentDevice();
        }
        if(remoteVar != null)
        {
            valueReacquired = SetParameters(remoteVar.parameters);
        }
        // The class stage runs only when no device entry matched, or when SetParameters rejected
        // the device dictionary.
        if(!valueReacquired)
        {
            DisabledClassParam remoteVal = null;
            if(retVal != null && retVal.ClassDefined)
            {
                remoteVal = DevicePerformance.Instance.GetValueForCurrentClass(retVal);
            }
            else
            {
                remoteVal = DevicePerformance.Instance.GetValueForCurrentClass(localParameters);
            }
            if(remoteVal != null)
            {
                // The result is not checked; if this also fails, the scene keeps its current
                // state.
                SetParameters(remoteVal.parameters);
            }
        }
    }

    public PerformanceFunctionality functionality;

    protected abstract bool SetParameters(Dictionary<string, string> parameters);
    protected abstract void InitFunctionalityParams(PerformanceFunctionality func);
}
