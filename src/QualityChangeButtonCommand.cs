/*
 * Ties a switch button to one device performance class: the button shows as on when that class is
 * the current one, and switching it on applies the class. Nothing is applied until the button's
 * Init event has set the starting state. PerformanceClassChanged re-checks the state whenever the
 * class changes, from any source.
 */
using ParkingGame;
using Performance;
using UnityEngine;

public class QualityChangeButtonCommand : SwitchButtonCommand
{
    public DevicePerformanceClass setPerformanceTo;

    private int qualitySelected;

    const DevicePerformanceClass slowPerformance = DevicePerformanceClass.Slow;
    const DevicePerformanceClass medPerformance = DevicePerformanceClass.Medium_Fast;
    const DevicePerformanceClass fastPerformance = DevicePerformanceClass.Fast;

    bool initialized = false;
    bool dontChangeQuality = false;
    Coroutine startPerformanceChange;

    protected override void Awake()
    {
        base.Awake();
        DevicePerformance.Instance.PerformanceClassChanged += changeQualitySettingsFormPlayerPrefs;
        button.Init += HandleInit;
    }

    void HandleInit(SwitchButton boj)
    {
        button.Init -= HandleInit;
        changeQualityState(setPerformanceTo);
        initialized = true;
    }

    void changeQualityState(DevicePerformanceClass qualityState)
    {
        if (qualityState == DevicePerformance.Instance.PerformanceClass)
        {
            // dontChangeQuality is raised while State is forced on, so that
            // HandleButtonStateChange, if it sees the change, clears the flag instead of starting
            // a class change.
            dontChangeQuality = true;
            button.defaultState = true;
            button.State = true;
            dontChangeQuality = false;
        }
        else
        {
            button.defaultState = false;
        }
    }

    void changeQualitySettingsFormPlayerPrefs()
    {
        changeQualityState(setPerformanceTo);
    }

    void OnDestroy()
    {
        if (!initialized)
        {
            button.Init -= HandleInit;
        }
        if (DevicePerformance.Instance != null)
        {
            DevicePerformance.Instance.PerformanceClassChanged -= changeQualitySettingsFormPlayerPrefs;
        }
        // The string form of StopCoroutine stops only coroutines started by that same name, which
        // is how SetPerformanceClassHandler is started.
        StopCoroutine("SetPerformanceClassHandler");
    }

    protected override void HandleButtonStateChange(bool obj, SwitchButton button)
    {
        if (initialized)
        {
            if (!dontChangeQuality)
            {
                // Choosing the class that is already current does nothing.
                if (setPerformanceTo != DevicePerformance.Instance.PerformanceClass)
                {
                    startPerformanceChange = StartCoroutine("SetPerformanceClassHandler");
                }
            }
            else
            {
                dontChangeQuality = false;
            }
        }
    }

    /// <summary>
    /// Dims the whole screen, waits 0.2 s, applies the class, removes the dim and waits again, so
    /// the switch happens behind the dim.
    /// </summary>
    System.Collections.IEnumerator SetPerformanceClassHandler()
    {
        DimmManager.Instance.EnableDimm(true, DimmLayer.Everything);

        yield return StartCoroutine(Util.WaitForSecondsRealTime(0.2f));

        DevicePerformance.Instance.SetPerformanceClass(setPerformanceTo);

        DimmManager.Instance.DisableDimm(true, DimmLayer.Everything);

        yield return StartCoroutine(Util.WaitForSecondsRealTime(0.2f));
    }
}
