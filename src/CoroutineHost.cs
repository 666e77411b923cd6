/*
 * Gives code that is not a component one persistent, hidden object to run coroutines on, and
 * forwards Unity's pause callback to the static ApplicationPause delegate.
 */
using UnityEngine;
using System.Collections;

// Utility class to let persistent classes run coroutines.
public class CoroutineHost : MonoBehaviourSingleton<CoroutineHost>
{
    public static System.Action<bool> ApplicationPause;

    private void Awake()
    {
        // Hides the host from the Hierarchy window.
        hideFlags = HideFlags.HideInHierarchy;
    }

    private void OnApplicationPause(bool pause)
    {
        if (ApplicationPause != null)
        {
            ApplicationPause(pause);            
        }
    }

    // Host Coroutines
    public static Coroutine HostCoroutine(IEnumerator routine)
    {
        // Instance stays null after the host is destroyed, because the singleton getter creates it
        // only once; callers then get null or nothing happens.
        if (CoroutineHost.Instance != null)
        {
            return CoroutineHost.Instance.StartCoroutine(routine);
        }
        else
        {
            return null;
        }
    }

    public static void StopHostedCoroutines()
    {
        if (CoroutineHost.Instance != null)
        {
            CoroutineHost.Instance.StopAllCoroutines();
        }
    }

    public static void StopHostedCoroutine(IEnumerator routine)
    {
        if (CoroutineHost.Instance != null)
        {
            CoroutineHost.Instance.StopCoroutine(routine);
        }
    }
}
