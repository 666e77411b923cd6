/*
 * Toggles its game object from AdManager.ShowAdsCheck, setting it to stateWithAds when the check
 * is true and to the opposite when it is false. It checks on Awake, on each enable, once after
 * application initialization, and after every successful in-app purchase reported by the store
 * manager.
 */
using UnityEngine;

public class ShowElementWithAds : MonoBehaviour
{
    public bool stateWithAds;

    private void Awake()
    {
        IAP.StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;

        if (ApplicationInitialization.IsInitialized)
        {
            Init();
        }
        else
        {
            // Before initialization a state is set right away anyway, and Init repeats the check
            // once initialization fires.
            SetState(AdManager.ShowAdsCheck());
            ApplicationInitialization.InitializedEvent += Init;
        }
    }

    private void OnEnable()
    {
        SetState(AdManager.ShowAdsCheck());
    }

    private void OnDestroy()
    {
        if (IAP.StoreManager.Instance != null)
        {
            IAP.StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
        }

        ApplicationInitialization.InitializedEvent -= Init;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState(AdManager.ShowAdsCheck());
    }

    private void SetState(bool inAppState)
    {
        if (inAppState)
        {
            gameObject.SetActive(stateWithAds);
        }
        else
        {
            gameObject.SetActive(!stateWithAds);
        }
    }

    private void HandleStoreManagerInstanceInAppPurchuaseSuccess(string itemID)
    {
        SetState(AdManager.ShowAdsCheck());
    }

}
