/*
 * Shows the owned count of one configured game item, set in Start and again whenever that item is
 * purchased or used, while events for other item IDs are ignored.
 */
using UnityEngine;
using IAP;

public class DisplayGameItemCount : MonoBehaviour {

    public GameItemID itemID;
    public DisplayItemCount itemCountDisplay;
    
    void Start () {
        StoreManager.Instance.GameItemPurchased += HandleGameItemChange;
        StoreManager.Instance.GameItemUsed += HandleGameItemChange;

        SetItemCount();
    }

    void OnDestroy()
    {
        // The store instance may already be gone during teardown, and then unsubscribing is
        // skipped.
        if (StoreManager.Instance != null)
        {
            StoreManager.Instance.GameItemPurchased -= HandleGameItemChange;
            StoreManager.Instance.GameItemUsed -= HandleGameItemChange;
        }
    }

    void HandleGameItemChange(GameItemID obj)
    {
        if (obj == itemID)
        {
            SetItemCount();
        }
    }

    void SetItemCount ()
    {
        itemCountDisplay.Count = StoreManager.Instance.GetGameItemCount(itemID);
    }
}
