/*
 * Push callbacks taking a message alone, with one extra string, with additional data and a type,
 * or with a string-to-object user info dictionary.
 */
using System.Collections.Generic;

public delegate void PushNotifications(string value);

public delegate void PushNotificationsDouble(string value1, string value2);

public delegate void PushNotificationsParams(string value, string additionalData, string type);

public delegate void PushNotificationsUseInfo(string value, Dictionary<string, object> userInfo);
