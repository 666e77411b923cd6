using UnityEngine;

/// <summary>
/// StarOrIAPCondition - check if the item is purchased or enough stars are collected and inform user about IAP if not.
/// </summary>
public class StarOrIAPCondition : ButtonCondition {

    public IAP.IAPItemID itemID;
    public string menuPopupName;

    private int requiredStars;

    // Use this for initialization
    protected void Start () {
        // Read once at Start, so later changes to the required count are not seen by this
        // instance.
        requiredStars = IAP.StoreManager.Instance.GetRequiredStarCount(itemID);
    }

    public override bool IsFullfiled () {

        // A negative required count disables the star route, leaving only the purchase route.
        if (IAP.StoreManager.Instance.ItemOrDependenciesPurchaseCheck(itemID) || (requiredStars >= 0 && IAP.StoreManager.Instance.GetCurencyStarCount() >= requiredStars)) {
            return true;
        } else {
            MenuManager.Instance.OpenMenu(menuPopupName, true);
            return false;
        }
    }
}
