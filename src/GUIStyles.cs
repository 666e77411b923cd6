/*
 * Provides three shared text styles for immediate-mode GUI drawing, built once from an unstyled
 * base and differing only in text colour: yellow for warnings, red for errors and white otherwise.
 */
using UnityEngine;

public class GUIStyles
{
    protected static readonly GUIStyles instance = new GUIStyles();

    private GUIStyle warningText;
    private GUIStyle errorText;
    private GUIStyle normalText;

    private GUIStyles()
    {
        warningText = new GUIStyle(GUIStyle.none);
        warningText.normal.textColor = Color.yellow;
        errorText = new GUIStyle(GUIStyle.none);
        errorText.normal.textColor = Color.red;
        normalText = new GUIStyle(GUIStyle.none);
        normalText.normal.textColor = Color.white;
    }
    /// <summary>
    /// Every getter returns the same style object, so changing a returned style alters the text of
    /// every caller that uses it.
    /// </summary>
    public static GUIStyle WarningText
    {
        get => instance.warningText;
    }
    public static GUIStyle ErrorText
    {
        get => instance.errorText;
    }
    public static GUIStyle NormalText
    {
        get => instance.normalText;
    }
}
