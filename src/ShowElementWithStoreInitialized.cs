/*
 * Shows or hides its own GameObject by store initialization: active equals
 * stateWithStoreInitialized when the store is initialized and the opposite when it is not. The
 * state is re-evaluated on enable, when the store reports initialization, and once application
 * initialization completes.
 */
using UnityEngine;
using IAP;

public class ShowElementWithStoreInitialized : MonoBehaviour
{
    //True if the menu will be shown when the store has been initialized
    public bool stateWithStoreInitialized;

    void Awake()
    {
        StoreManager.Instance.StoreInitialized += HandleStoreInitialized;
        
        // If the application is still initializing, a provisional state is set now and Init
        // reapplies it when InitializedEvent fires, then unsubscribes itself.
        if (ApplicationInitialization.IsInitialized)
        {
            Init();
        }
        else
        {
            SetState();
            ApplicationInitialization.InitializedEvent += Init;
        }
    }

    void OnEnable()
    {
        SetState();
    }

    void HandleStoreInitialized()
    {
        SetState();
    }

    void OnDestroy()
    {
        if (StoreManager.Instance != null)
        {
            StoreManager.Instance.StoreInitialized -= HandleStoreInitialized;
        }
        ApplicationInitialization.InitializedEvent -= Init;
    }

    void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState();
    }

    void SetState()
    {
        if (StoreManager.Instance.IsInitialized)
        {
            this.gameObject.SetActive(stateWithStoreInitialized);
        }
        else
        {
            this.gameObject.SetActive(!stateWithStoreInitialized);
        }
    }
}
