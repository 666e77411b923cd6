/*
 * Shows either the low or the high quality water object according to the device performance class.
 * The choice is made once at start and again whenever DevicePerformance reports a class change,
 * and the subscription is removed on destroy.
 */
using Performance;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class WaterSurface : MonoBehaviour
{
    public float waveFreq1;

    public float waveXMotion1 = 0.08f;

    public float waveYMotion1 = 0.015f;

    public float waveFreq2 = 1.3f;

    public float waveXMotion2 = 0.025f;

    public float waveYMotion2 = 0.1f;

    public float waveFreq3 = 0.3f;

    public float waveXMotion3 = 0.125f;

    public float waveYMotion3 = 0.03f;

    public int waterDragFactor = 8;

    public GameObject lowWater;

    public GameObject hqWater;

    private void Start()
    {
        UpdateQuality();
        DevicePerformance.Instance.PerformanceClassChanged += UpdateQuality;
    }

    private void UpdateQuality()
    {
        GetComponent<Collider>().isTrigger = true;
        // Medium_Slow or any slower class gets the low quality water. The chosen object is enabled
        // before the other one is disabled.
        if (IsSlowDevice())
        {
            lowWater.SetActive(true);
            hqWater.SetActive(false);
        }
        else
        {
            hqWater.SetActive(true);
            lowWater.SetActive(false);
        }
    }

    private bool IsSlowDevice()
    {
        if (DevicePerformance.Instance.ClassSlowerEqual(DevicePerformanceClass.Medium_Slow))
        {
            return true;
        }
        return false;
    }

    private void OnDestroy()
    {
        // Unsubscribes only while the DevicePerformance instance still exists.
        if (DevicePerformance.Instance != null)
        {
            DevicePerformance.Instance.PerformanceClassChanged -= UpdateQuality;
        }
    }
}
