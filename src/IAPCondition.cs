/*
 * Asynchronous condition that is met once the item or its dependencies are purchased. Fulfilling
 * opens the currency purchase menu for the item when possible. Otherwise it subscribes to the
 * store's purchase events and starts a store purchase. Success reports fulfilment two frames later
 * if this object is active, or at once if it is not; failure reports at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// IAPCondition - check if the item is purchased, otherwise open the currency menu or start the purchase
/// </summary>
public class IAPCondition : ButtonConditionAsync {

    public IAP.IAPItemID itemID;
    public bool informIfAlreadyPurchuased;

    private void OnDestroy () {
        ChangeStoreHandlersAttachment(false);
    }

    public override bool IsFullfiled () {

        if (IAP.StoreManager.Instance.ItemOrDependenciesPurchaseCheck(itemID)) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// True only when the currency menu singleton exists, the item can be bought with currency, the
    /// menu manager finds a menu by the singleton's name, and that menu is not already open.
    /// </summary>
    bool CanOpenCurrencyMenu () {

        if (CurrencyIAPMenu.Instance != null) {

            MenuWindow iapCurrencyMenu = MenuManager.Instance.GetMenu(CurrencyIAPMenu.Instance.name);

            return IAP.StoreManager.Instance.CanPurchaseWithCurrency(itemID) && iapCurrencyMenu != null && iapCurrencyMenu.CurrentMenuState != MenuWindow.MenuState.Open;
        }

        return false;
    }

    public override void TryFulfilling () {

        if (CanOpenCurrencyMenu()) {
            // Store handlers are attached only on the direct purchase path, not here.
            CurrencyIAPMenu.Instance.OpenMenu(itemID);
        } else {
            ChangeStoreHandlersAttachment(true);
            IAP.StoreManager.Instance.TryPurchuase(itemID, informIfAlreadyPurchuased);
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

        // Unity cannot start a coroutine on an inactive object, so fulfilment is reported directly
        // in that case.
        if (gameObject.activeInHierarchy) {
            StartCoroutine("WaitAndCallFullfilled");

        } else {

            OnConditionFullfilled();
        }
    }

    private IEnumerator WaitAndCallFullfilled () {

        yield return StartCoroutine(ParkingGame.Util.WaitForFrames(2));
        OnConditionFullfilled();
    }
}
