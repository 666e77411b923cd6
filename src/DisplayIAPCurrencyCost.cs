/*
 * Writes the store's currency cost for one IAP item into a Label on Awake, whenever ItemID is
 * assigned, and when Refresh is called.
 */
using UnityEngine;

public class DisplayIAPCurrencyCost : MonoBehaviour
{
    public Label label;
    public IAP.IAPItemID itemID;

    public IAP.IAPItemID ItemID
    {
        get { return itemID; }
        set
        {
            itemID = value;
            SetLabel();
        }
    }
    void Awake()
    {
        if (label == null)
        {
            label = GetComponent<Label>();
        }
        SetLabel();
    }

    void SetLabel()
    {
        label.Text = IAP.StoreManager.Instance.GetItemCurrencyCost(itemID).ToString();
    }

    public void Refresh()
    {
        SetLabel();
    }
}
