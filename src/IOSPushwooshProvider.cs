/*
 * Relays push and local-notification callbacks from the static events of PushNotificationsIOS to
 * this component's own instance events. Initialize creates a GameObject carrying a
 * PushNotificationsIOS component, optionally parents that object and this one under the given
 * transform, and subscribes the private handlers. OnDestroy removes those subscriptions.
 */
using UnityEngine;

public class IOSPushwooshProvider : MonoBehaviour, IProvider
{
    public event AdActionDoubleString ReceivePushEvent;

    public event AdActionTripleString ReceivePushWithParamsEvent;

    public event AdAction<string, System.Collections.Generic.Dictionary<string, object>> ReceivedLocalNotifEvent;

    /// <summary>
    /// Listeners are optional: each relay checks its event for null so a callback with no
    /// subscriber does nothing instead of throwing.
    /// </summary>
    private void OnReceiveLocalNotif(string when, System.Collections.Generic.Dictionary<string, object> userInfo)
    {
        if (ReceivedLocalNotifEvent != null)
        {
            ReceivedLocalNotifEvent(when, userInfo);
        }
    }

    private void OnReceivePush(string json, string when)
    {
        if (ReceivePushEvent != null)
        {
            ReceivePushEvent(json, when);
        }
    }

    private void OnReceivePushWithParams(string text, string additionalData, string type)
    {
        if (ReceivePushWithParamsEvent != null)
        {
            ReceivePushWithParamsEvent(text, additionalData, type);
        }
    }

    /// <summary>
    /// Starts enabled; this class only stores the flag and never reads it itself.
    /// </summary>
    private bool isProviderEnable = true;

    public bool IsProviderEnable
    {
        get { return isProviderEnable; }
        set { isProviderEnable = value; }
    }

    public event AdAction FalseBackFromBackgroundEvent;

    /// <summary>
    /// Each call creates another PushNotificationsIOS object and subscribes the handlers again, so
    /// after two calls every callback is forwarded twice; the ids argument is not read.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        var go = new GameObject("PushNotificationsIOS", typeof(PushNotificationsIOS));

        if (parent != null)
        {
            go.transform.parent = parent;
            transform.parent = parent;
        }

        PushNotificationsIOS.ReceivePushEvent += OnReceivePush;
        PushNotificationsIOS.ReceivePushWithParamsEvent += OnReceivePushWithParams;
        PushNotificationsIOS.ReceivedLocalNotifEvent += OnReceiveLocalNotif;
    }

    /// <summary>
    /// The source events are static and hold references to this instance, so without these removals
    /// callbacks would keep reaching a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        PushNotificationsIOS.ReceivePushEvent -= OnReceivePush;
        PushNotificationsIOS.ReceivePushWithParamsEvent -= OnReceivePushWithParams;
        PushNotificationsIOS.ReceivedLocalNotifEvent -= OnReceiveLocalNotif;
    }
}
