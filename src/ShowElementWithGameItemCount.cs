/*
 * Shows or hides its game object by whether the store holds at least requiredCount of itemID;
 * stateWithRequiredCount decides which outcome means active. Awake subscribes to the store's item
 * purchased and item used events, and the handler rechecks only for this item. The first check
 * waits for application initialization, and each later enable rechecks.
 */
using IAP;
using UnityEngine;

public class ShowElementWithGameItemCount : MonoBehaviour
{
    public GameItemID itemID;
    public int requiredCount = 1;
    public bool stateWithRequiredCount = true;

    private void Awake()
    {
        StoreManager.Instance.GameItemPurchased += HandleGameItemCountChange;
        StoreManager.Instance.GameItemUsed += HandleGameItemCountChange;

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

        StoreManager.Instance.GameItemPurchased -= HandleGameItemCountChange;
        StoreManager.Instance.GameItemUsed -= HandleGameItemCountChange;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState();
    }

    void HandleGameItemCountChange(GameItemID itemID)
    {
        // The parameter shadows the field, so this.itemID is the configured item.
        if (itemID == this.itemID)
        {
            // Item events recheck even if initialization has not yet fired.
            SetState();
        }
    }

    private void SetState()
    {
        // With requiredCount 1, a count of 0 gives false and a count of 1 gives true.
        SetState(StoreManager.Instance.GetGameItemCount(itemID) >= requiredCount);
    }

    private void SetState(bool elementState)
    {
        if (elementState)
        {
            gameObject.SetActive(stateWithRequiredCount);
        }
        else
        {
            gameObject.SetActive(!stateWithRequiredCount);
        }
    }
}
