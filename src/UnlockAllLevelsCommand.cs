/*
 * Unlocks every level on press, but only if the store reports the all-levels item as purchased.
 */
using ParkingGame.Scoring;
using UnityEngine.UI;
using IAP;

public class UnlockAllLevelsCommand : ButtonCommand
{
	protected override void HandlePressed (Button button)
	{	
        base.HandlePressed (button);

		if(StoreManager.Instance.ItemPurchuaseCheck(IAPItemID.iap_level_all))
        {
            LevelScoreDataManager.Instance.UnlockAllLevels();
        }
	}
}
