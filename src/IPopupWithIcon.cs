/*
 * Popup contract keyed by app id. Initialize with the id list, then ShowPopup for one id; button
 * clicks return as strings.
 */
using UnityEngine;

public interface IPopupWithIcon
{
    bool IsAppInstalled(string appId);

    event AdActionString ClickButtonEvent;

    void Initialize(Transform parent, string[] apps);

    void ShowPopup(string appId, string title, string message, string[] buttons);
}
