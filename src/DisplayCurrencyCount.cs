/*
 * Keeps a DisplayItemCount showing the store's currency total. It refreshes when the currency
 * count changes and once when application initialization finishes, and both paths, like Start, go
 * through SetFont.
 */
using UnityEngine;
using IAP;

public class DisplayCurrencyCount : MonoBehaviour {

    public DisplayItemCount countDisplay;
    
    void Start () {
        StoreManager.Instance.CurrencyCountChanged += HandleCurrencyCountChanged;
        ApplicationInitialization.InitializedEvent += ApplicationInitialized;

        SetFont();
    }

    void OnDestroy () {
        StoreManager.Instance.CurrencyCountChanged -= HandleCurrencyCountChanged;
        ApplicationInitialization.InitializedEvent -= ApplicationInitialized;
    }

    void SetFont () {
        // Nothing is written before initialization completes, so an early Start leaves the display
        // untouched until InitializedEvent fires.
        if (countDisplay != null && ApplicationInitialization.IsInitialized) {
            countDisplay.Count = StoreManager.Instance.CurrencyCount;
        }
    }

    void HandleCurrencyCountChanged(int obj)
    {
        SetFont();
    }

    void ApplicationInitialized()
    {
        ApplicationInitialization.InitializedEvent -= ApplicationInitialized;
        SetFont();
    }
}
