using UnityEngine;

/// <summary>
/// Car name and auto-load fields, sized from the style. With auto-load on, the car's settings are downloaded
/// (SettingsLoader) when the window starts, applied to the car, and the outcome told in the debug label.
/// </summary>
public class WWWLoadingWindow : OnGUIWindow {

    public string carName = "truck01";
    public bool autoLoad = true;

    void Start()
    {
        if (autoLoad)
        {
            SettingsLoader.LoadCarWWW(carName, HandleCarDownloaded);
        }
    }

    /// <summary>
    /// Gets null once the settings are in, else SettingsLoader's failure text.
    /// </summary>
    void HandleCarDownloaded(string error)
    {
        if (error == null)
        {
            SettingsLoader.LoadCar(carName, false);
        }
        GUIDebugLabel.labelContent = error ?? "CAR SETTINGS LOADED";
    }
	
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
