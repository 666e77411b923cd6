/*
 * Shows or hides its game object by whether itemID or its dependencies are purchased, as the store
 * manager reports with xmlControlled; stateWithIAP decides which outcome means active. Awake
 * subscribes to purchase success, then either checks now or sets a state early and waits for
 * initialization. Each enable rechecks. Awake, OnDestroy and StoreCheck are virtual, so a subclass
 * can add events and widen the check.
 */
using UnityEngine;

public class ShowElementWithIAP : MonoBehaviour
{
    public IAP.IAPItemID itemID;
    public bool stateWithIAP;
    public bool xmlControlled;

    protected virtual void Awake()
    {
        IAP.StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;

        if (ApplicationInitialization.IsInitialized)
        {
            Init();
        }
        else
        {
            // A state is set right away, and Init repeats the check after initialization.
            SetState(StoreCheck());
            ApplicationInitialization.InitializedEvent += Init;
        }
    }

    protected void OnEnable()
    {
        SetState(StoreCheck());
    }

    protected virtual void OnDestroy()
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
        SetState(StoreCheck());
    }

    protected void SetState(bool inAppState)
    {
        if (inAppState)
        {
            gameObject.SetActive(stateWithIAP);
        }
        else
        {
            gameObject.SetActive(!stateWithIAP);
        }
    }

    protected virtual bool StoreCheck()
    {
        return IAP.StoreManager.Instance.ItemOrDependenciesPurchaseCheck(itemID,xmlControlled);
    }

    private void HandleStoreManagerInstanceInAppPurchuaseSuccess(string purchasedID)
    {
        bool match = itemID.ToString() == purchasedID;
        if (!match)
        {
            // Enum.Parse throws if purchasedID does not name an IAPItemID member.
            IAP.IAPItemID purchaseID = (IAP.IAPItemID)System.Enum.Parse(typeof(IAP.IAPItemID), purchasedID);
            match = IAP.StoreManager.Instance.ItemDependencyCheck(itemID, purchaseID);
        }

        // Only a match changes the state; a purchase of some unrelated item leaves the object as
        // it is.
        if (match)
        {
            SetState(true);
		}
    }

}
