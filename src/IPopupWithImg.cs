/*
 * Call Initialize under a parent Transform before ShowPopup, which takes an image URL. Clicks and
 * touch-blocking toggles come back through events.
 */
using UnityEngine;

public interface IPopupWithImg
{
    event AdActionString ClickButtonEvent;
    event AdAction DisableAllTouchesEvent;
    event AdAction EnableAllTouchesEvent;
    event AdAction FalseBackFromBackgroundEvent;

    void Initialize(Transform parent);

    void ShowPopup(string imgUrl, string title, string message, string[] buttons);
}
