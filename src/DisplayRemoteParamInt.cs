/*
 * Shows an integer remote parameter on a count display, read at Start and again whenever
 * application initialization completes or a refresh is raised.
 */
using UnityEngine;

public class DisplayRemoteParamInt : MonoBehaviour
{
    public DisplayItemCount countDisplay;
    public RemoteParamName paramName;

    void Start()
    {
        ApplicationInitialization.InitializedEvent += HandleConfigChanged;
        ApplicationInitialization.Refresh += HandleConfigChanged;
        SetFont();
    }

    private void OnDestroy()
    {
        ApplicationInitialization.InitializedEvent -= HandleConfigChanged;
        ApplicationInitialization.Refresh -= HandleConfigChanged;
    }

    private void SetFont()
    {
        // Skips the read until initialization completes, and the InitializedEvent subscription
        // fills it in later; 0 is passed as the default value.
        if (countDisplay != null && ApplicationInitialization.IsInitialized)
        {
            countDisplay.Count = PluginManagerUtil.GetRemoteParameterInt(paramName.ToString(), 0);
        }
    }
    

    private void HandleConfigChanged()
    {
        SetFont();
    }
}
