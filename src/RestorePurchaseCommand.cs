/*
 * Starts a store restore on press. While the button exists it listens for successful purchases, so
 * that restoring the all-levels item unlocks every level.
 */
using IAP;
using ParkingGame;
using ParkingGame.Scoring;
using PluginAgents;
using UnityEngine;
using UnityEngine.UI;

public class RestorePurchaseCommand : ButtonCommand
{
    protected override void Awake()
    {
        base.Awake();

        StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Removing the handler here keeps the store singleton from calling back into a destroyed
        // button.
        StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
    }

    protected override void HandlePressed(Button button)
	{
		base.HandlePressed(button);

		StoreManager.Instance.Restore();
	}

	void HandleStoreManagerInstanceInAppPurchuaseSuccess(string obj)
	{
        // Other item IDs are ignored here.
        if (obj == IAPItemID.iap_level_all.ToString())
        {
            LevelScoreDataManager.Instance.UnlockAllLevels();
        }
	}
}
