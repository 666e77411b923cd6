/*
 * Widens the IAP check so that owning enough star currency also counts, and refreshes when the
 * store reports an item unlocked with stars.
 */
using UnityEngine;

public class ShowElementWithIAPAndStars : ShowElementWithIAP
{

    protected override void Awake()
    {
        // This is subscribed before base.Awake, whose first StoreCheck call already dispatches to
        // this class's override.
        IAP.StoreManager.Instance.ItemUnlockedWithStars += HandleItemUnlockedWithStars;
        base.Awake();
    }

    protected override void OnDestroy()
    {
        if (IAP.StoreManager.Instance != null)
        {
            IAP.StoreManager.Instance.ItemUnlockedWithStars -= HandleItemUnlockedWithStars;
        }

        base.OnDestroy();
    }

    void HandleItemUnlockedWithStars(IAP.IAPItemID item)
    {
        bool match = (item == this.itemID);
        if (!match)
        {
            match = IAP.StoreManager.Instance.ItemDependencyCheck(itemID, item);
        }
        // Unlike the base purchase handler, a non-matching unlock still sets the false state.
        SetState(match);
    }

    protected override bool StoreCheck()
    {
        int requireCount = IAP.StoreManager.Instance.GetRequiredStarCount(this.itemID);
        // A negative required count skips the star test; with 0 required, any star count passes.
        if (requireCount>=0)
        {
            return base.StoreCheck()
                || (IAP.StoreManager.Instance.GetCurencyStarCount() >= requireCount);
        }
        else
        {
            return base.StoreCheck();
        }
    }
}
