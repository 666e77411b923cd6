/*
 * Stores an ElementsBar's value under a preference key through the remote prefs agent. PrefSlider
 * loads the stored value (default 0.5) on Start and saves it on every bar change. AudioSlider also
 * maps the value into a volume range. WheelSensitivitySlider keys the pref per steering setup and
 * reloads when a setup loads.
 */
using UnityEngine;

public class AudioSlider : PrefSlider
{
    public float minSensitivity = 0.0f;
    public float maxSensitivity = 1.0f;
    protected override void UpdatePrefValue(float val)
    {
        base.UpdatePrefValue(val);
        // This is a linear map of val onto minSensitivity..maxSensitivity: with 0.2 and 0.8, val
        // 0.5 gives 0.2 + 0.6 × 0.5 = 0.5.
        AudioManager.Instance.ChangeVolume(pref, minSensitivity + (maxSensitivity - minSensitivity) * val);
    }
}

public class PrefSlider : MonoBehaviour
{
    public PrefNames pref;
    protected virtual string PrefName
    {
        get { return pref.ToString(); }
    }
    ElementsBar bar;

    protected virtual void Start()
    {
        bar = GetComponent<ElementsBar>();
        // Removing before adding leaves a single subscription when Start runs again.
        bar.ValueChange -= this.UpdatePrefValue;
        bar.ValueChange += this.UpdatePrefValue;
        bar.Value = PluginAgents.RemotePrefsAgent.GetFloat(PrefName, 0.5f);
    }

    protected virtual void UpdatePrefValue(float val)
    {
        PluginAgents.RemotePrefsAgent.SetFloat(PrefName, val);
    }
}

public class WheelSensitivitySlider : PrefSlider
{
    protected override string PrefName
    {
        get
        {
            if (SteeringOptionsManager.Instance != null && SteeringOptionsManager.Instance.CurrentSteeringSetup != null) {
                return base.PrefName + SteeringOptionsManager.Instance.CurrentSteeringSetup.setupName.ToString();
            }
            return null;
        }
    }
    protected void Awake()
    {
        SteeringOptionsManager.Instance.SteeringSetupLoaded += HandleSteeringSetupLoaded;
    }

    protected void OnDestroy()
    {
        if (SteeringOptionsManager.Instance != null) {
            SteeringOptionsManager.Instance.SteeringSetupLoaded -= HandleSteeringSetupLoaded;
        }
    }

    void HandleSteeringSetupLoaded()
    {
        // Start runs again on every setup load, keeping a single ValueChange subscription.
        Start();
    }

    protected override void UpdatePrefValue(float val)
    {
        base.UpdatePrefValue(val);
        if (PlayerInput.Instance != null)
        {
            // The mapping is inverted, so val 0 gives maxSteerSensitivity and val 1 gives
            // minSteerSensitivity.
            PlayerInput.Instance.SteeringSensitivity = PlayerInput.minSteerSensitivity + (PlayerInput.maxSteerSensitivity - PlayerInput.minSteerSensitivity) * (1.0f - val);
        }
    }
}
