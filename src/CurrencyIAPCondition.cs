/*
 * Asynchronous condition that is met once the item or its dependencies are bought. Fulfilling buys
 * the item with in-game currency when it is affordable, otherwise it starts currency earning. Each
 * path subscribes to the store's events just before its request and unsubscribes when the result
 * arrives. A purchase success reports fulfilment one frame later, while any failure reports
 * failure at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using ParkingGame;

/// <summary>
/// CurrencyIAPCondition - buys the item with currency if affordable, otherwise lets the user earn currency
/// </summary>
public class CurrencyIAPCondition : ButtonConditionAsync {

    public IAP.IAPItemID itemID;
    public bool informIfAlreadyPurchuased;

    /// <summary>
    /// Detaching both handler pairs keeps the store singleton from calling into a destroyed
    /// component; removing a handler that was never attached is a no-op for C# events.
    /// </summary>
    private void OnDestroy () {
        ChangeStoreHandlersAttachment(false);
        ChangeCurrencyHandlersAttachment(false);
    }

    public override bool IsFullfiled () {

        if (IAP.StoreManager.Instance.ItemOrDependenciesPurchaseCheck(itemID)) {
            return true;
        } else {
            return false;
        }
    }

    public override void TryFulfilling () {

        if (IAP.StoreManager.Instance.CanAffordCurrencyPurchase(itemID)) {
            // Handlers are attached before the request so that a result raised during the call is
            // still received.
            ChangeStoreHandlersAttachment(true);
            IAP.StoreManager.Instance.TryCurrencyPurchase(itemID);
        }
        else {
            ChangeCurrencyHandlersAttachment(true);
            IAP.StoreManager.Instance.TryEarnCurrency();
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

    private void ChangeCurrencyHandlersAttachment (bool state) {
        if (state) {
            IAP.StoreManager.Instance.CurrencyEarningSuccess += HandleCurrencyEarningSuccess;
            IAP.StoreManager.Instance.CurrencyEarningFail += HandleCurrencyEarningFail;
        } else {
            IAP.StoreManager.Instance.CurrencyEarningSuccess -= HandleCurrencyEarningSuccess;
            IAP.StoreManager.Instance.CurrencyEarningFail -= HandleCurrencyEarningFail;
        }
    }

    /// <summary>
    /// Earning success only detaches the handlers; it calls neither OnConditionFullfilled nor
    /// OnConditionFailedEvent.
    /// </summary>
    private void HandleCurrencyEarningSuccess () {
  
        ChangeCurrencyHandlersAttachment(false);
    }

    private void HandleCurrencyEarningFail () {
        ChangeCurrencyHandlersAttachment(false);
        OnConditionFailedEvent();
    }

    void HandleStoreManagerInstanceInAppPurchuaseFail (string obj) {
        ChangeStoreHandlersAttachment(false);
        OnConditionFailedEvent();
    }

    void HandleStoreManagerInstanceInAppPurchuaseSuccess (string obj) {
        ChangeStoreHandlersAttachment(false);
        // Started by name on this component, so the one-frame wait pushes fulfilment past the
        // frame in which the success event fired.
        StartCoroutine("WaitAndCallFullfilled");
    }

    private IEnumerator WaitAndCallFullfilled () {

        yield return StartCoroutine(Util.WaitForFrames(1));
        OnConditionFullfilled();
    }
}
