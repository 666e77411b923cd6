/*
 * Holds settings shared by on-screen GUI windows, including a style that converts relative button
 * sizes into pixels.
 */
using UnityEngine;


[System.Serializable]
public class OnGUIWindowStyle
{
    public Vector2 buttonRelativeSize = new Vector2(0.15f, 0.1f);
    [HideInInspector]
    public Vector2 buttonSize;
    public OnGUIWindowStyle()
    {
        // Computed once at construction; on a 1920x1080 screen, 0.15 x 0.1 gives 288x108, and the
        // value does not change if the screen size changes later.
        buttonSize = new Vector2(buttonRelativeSize.x * Screen.width, buttonRelativeSize.y * Screen.height);
    }
}

public abstract class OnGUIWindow : MonoBehaviour {
    public Rect screenRect;
    public string title = "Window title";
    [HideInInspector]
    public int id = -1;
    public bool isDefault;
    public OnGUIWindowStyle style;
}
