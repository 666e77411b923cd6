#if CAN_USE_UNITY_EDITOR
using UnityEditor;
#endif

public static class EditorWarningsPopup
{
    public static void DisplayWarning(string warningMessage)
    {
#if CAN_USE_UNITY_EDITOR
        EditorUtility.DisplayDialog(string.Empty, warningMessage, "OK");
        EditorApplication.isPlaying = false;
#endif
    }
}
