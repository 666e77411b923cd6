/*
 * Asynchronous condition that is met once the item or its dependencies are purchased. Fulfilling
 * buys the item with currency if it is affordable. Otherwise it starts a real purchase of the
 * currency pack the store reports as the lowest that allows the item. Either way the same success
 * and failure handlers receive the result, and fulfilment is reported one frame after success.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using ParkingGame;

/// <summary>
/// CurrencyOnlyCondition - buys the item with currency, purchasing the smallest sufficient currency pack first if needed
/// </summary>
public class CurrencyOnlyCondition : ButtonConditionAsync {

    public IAP.IAPItemID itemID;
    private IAP.IAPItemID iapCurrencyPack;


    public override bool IsFullfiled () {

        if (IAP.StoreManager.Instance.ItemOrDependenciesPurchaseCheck(itemID)) {
            return true;
        } else {
            return false;
        }
    }

    public override void TryFulfilling () {

        if (IAP.StoreManager.Instance.CanAffordCurrencyPurchase(itemID)) {
            Debug.Log("TryCurrencyPurchase");
            ChangeStoreHandlersAttachment(true);
            IAP.StoreManager.Instance.TryCurrencyPurchase(itemID);
        } else {
            // The pack purchase reports through the same InAppPurchuaseSuccess and
            // InAppPurchuaseFail handlers as the currency purchase.
            iapCurrencyPack = IAP.StoreManager.Instance.GetLowestCurrencyPackAllowingToBuyItem(itemID);
  
            ChangeStoreHandlersAttachment(true);
            IAP.StoreManager.Instance.TryPurchuase(iapCurrencyPack);
        }
    }

    private void ChangeStoreHandlersAttachment (bool state) {
        if (state) {
            IAP.StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
            IAP.StoreManager.Instance.InAppPurchuaseFail += HandleStoreManagerInstanceInAppPurchuaseFail;
        } else {
            IAP.StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
            IAP.StoreManager.Instance.InAppPurchuaseFail -= HandleStoreManagerInstanceInAppPurchuaseFail;
        }
    }

    void HandleStoreManagerInstanceInAppPurchuaseFail (string obj) {
        ChangeStoreHandlersAttachment(false);
        OnConditionFailedEvent();
    }

    void HandleStoreManagerInstanceInAppPurchuaseSuccess (string obj) {
        ChangeStoreHandlersAttachment(false);
        // Both this coroutine and its one-frame wait are hosted by CoroutineHost rather than
        // started on this component.
        CoroutineHost.HostCoroutine(WaitAndCallFullfilled());

    }

    private IEnumerator WaitAndCallFullfilled () {

        yield return CoroutineHost.HostCoroutine(Util.WaitForFrames(1));
        OnConditionFullfilled();
    }
}
