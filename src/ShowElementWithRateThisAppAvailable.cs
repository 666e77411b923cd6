/*
 * Shows or hides its game object by PluginManager.CanShowRateThisApp; stateWithRateThisApp decides
 * which outcome means active. The check runs once after application initialization and again on
 * each later enable. The rate-this-app success and fail handlers are empty, so those results
 * change nothing until the next check.
 */
using UnityEngine;

public class ShowElementWithRateThisAppAvailable : MonoBehaviour
{
    public bool stateWithRateThisApp = true;

    private void Awake()
    {
        PluginManager.RateThisAppSuccessEvent += HandleRateThisAppSuccessEvent;
        PluginManager.RateThisAppFailEvent += HandleRateThisAppFailEvent;

        if (ApplicationInitialization.IsInitialized)
        {
            Init();
        }
        else
        {
            ApplicationInitialization.InitializedEvent += Init;
        }
    }

    private void OnEnable()
    {
        if (ApplicationInitialization.IsInitialized)
        {
            SetState();
        }
    }

    private void OnDestroy()
    {
        // The events are reached through the PluginManager type, so removing the handlers here
        // stops them referencing a destroyed component.
        PluginManager.RateThisAppSuccessEvent -= HandleRateThisAppSuccessEvent;
        PluginManager.RateThisAppFailEvent -= HandleRateThisAppFailEvent;
        ApplicationInitialization.InitializedEvent -= Init;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState();
    }

    private void SetState()
    {
        // The false default is replaced by the plugin's answer on the next line.
        bool elementState=false;
        // determine if rate this app is available
        elementState = PluginManager.CanShowRateThisApp();
        SetState(elementState);
    }

    private void SetState(bool elementState)
    {
        if (elementState)
        {
            gameObject.SetActive(stateWithRateThisApp);
        }
        else
        {
            gameObject.SetActive(!stateWithRateThisApp);
        }
    }

    private void HandleRateThisAppFailEvent()
    {
    }

    private void HandleRateThisAppSuccessEvent()
    {
    }
}
