using UnityEngine;

/// <summary>
/// Car name and auto-load fields, sized from the style.
/// </summary>
public class WWWLoadingWindow : OnGUIWindow {

    private string carName = "truck01";
    private bool autoLoad = true;
	
    /// <summary>
    /// Must run inside an OnGUI call, and needs style to be set.
    /// </summary>
    void UnityCarPanel()
    {
        
        GUILayout.BeginHorizontal();

            GUILayout.BeginVertical();
                carName = GUILayout.TextField(carName, GUILayout.Width(style.buttonSize.x), GUILayout.Height(style.buttonSize.y));
                autoLoad = GUILayout.Toggle(autoLoad, "AutoLoad", GUILayout.Width(style.buttonSize.x));
            GUILayout.EndVertical();
        GUILayout.EndHorizontal();

    }
}
