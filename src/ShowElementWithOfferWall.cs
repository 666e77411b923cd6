/*
 * Shows or hides its game object by whether the store manager reports the offer wall as available;
 * stateWithOfferWall decides which outcome means active. Besides the first check gated on
 * initialization and the rechecks on enable, it rechecks on every
 * ApplicationInitialization.Refresh. That handler stays subscribed from Awake to OnDestroy.
 */
using UnityEngine;

public class ShowElementWithOfferWall : MonoBehaviour
{
    public bool stateWithOfferWall = true;

    private void Awake()
    {
        ApplicationInitialization.Refresh += SetState;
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
        ApplicationInitialization.InitializedEvent -= Init;
        // Refresh is subscribed without an initialization check, so it must be removed here in
        // every case.
        ApplicationInitialization.Refresh -= SetState;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState();
    }

    private void SetState()
    {
        SetState(IAP.StoreManager.Instance.IsOfferWallAvailable());
    }

    private void SetState(bool wallEnabled)
    {
        if (wallEnabled)
        {
            gameObject.SetActive(stateWithOfferWall);
        }
        else
        {
            gameObject.SetActive(!stateWithOfferWall);
        }
    }
}
