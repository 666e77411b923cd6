/*
 * Shows or hides its game object by whether ad icons are available and the icon manager matches
 * adScreenVariant; stateWithMoreGames decides which outcome means active. The first check waits
 * for application initialization: Awake either runs Init at once or subscribes it, and Init
 * unsubscribes itself so it fires once. OnEnable rechecks only after initialization.
 */
using UnityEngine;

public class ShowElementWithAdIconsAvailable : MonoBehaviour
{
    public AdIconScreenVariant adScreenVariant;
    public bool stateWithMoreGames = true;

    private void Awake()
    {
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
        // This removes Init if the object is destroyed before initialization has fired.
        ApplicationInitialization.InitializedEvent -= Init;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState();
    }

    private void SetState()
    {
        SetState(AdvertIconManager.Instance.IconsAvailable() && AdvertIconManager.Instance.ScreenVariantMatch(adScreenVariant));
    }

    private void SetState(bool elementState)
    {
        if (elementState)
        {
            gameObject.SetActive(stateWithMoreGames);
        }
        else
        {
            gameObject.SetActive(!stateWithMoreGames);
        }
    }

}
