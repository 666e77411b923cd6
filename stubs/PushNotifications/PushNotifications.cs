// Stand-in for the Pushwoosh push-notification plugins for Unity (iOS and Android): components whose static events report received notifications and tokens.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// iOS push plugin. The native side reports through the static events; the Raise methods are the
/// entry points it (or a test) calls.
/// </summary>
public class PushNotificationsIOS : MonoBehaviour
{
    /// <summary>(json payload, time received)</summary>
    public static event Action<string, string> ReceivePushEvent;
    /// <summary>(text, additional data, type)</summary>
    public static event Action<string, string, string> ReceivePushWithParamsEvent;
    /// <summary>(time received, user info)</summary>
    public static event Action<string, Dictionary<string, object>> ReceivedLocalNotifEvent;

    public static void RaiseReceivePush(string json, string when)
    {
        ReceivePushEvent?.Invoke(json, when);
    }

    public static void RaiseReceivePushWithParams(string text, string additionalData, string type)
    {
        ReceivePushWithParamsEvent?.Invoke(text, additionalData, type);
    }

    public static void RaiseReceivedLocalNotif(string when, Dictionary<string, object> userInfo)
    {
        ReceivedLocalNotifEvent?.Invoke(when, userInfo);
    }
}

/// <summary>Android push plugin: reports the push token once registration succeeds.</summary>
public class PushNotificationsAndroid : MonoBehaviour
{
    public static event Action<string> OnRegisteredForPushNotificationsEvent;

    public static void RaiseRegisteredForPushNotifications(string token)
    {
        OnRegisteredForPushNotificationsEvent?.Invoke(token);
    }
}
