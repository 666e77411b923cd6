using System.Collections;
using IAP;
using ParkingGame;
using ParkingGame.Gameplay;
using ParkingGame.Scoring;
using Settings;
using UnityEngine;

/// <summary>
/// Skips the current level, either through the skip-level purchase or by watching a video ad.
/// </summary>
public class SkipLevel : MonoBehaviour
{
  public Button skipLevelIAP;
  public Button skipLevelWithAd;
  public string menuName = "SkipLevel";

  private void Start()
  {
    if (skipLevelIAP != null)
      skipLevelIAP.ButtonUp += HandleSkipWithIAP;
    if (skipLevelWithAd != null)
      skipLevelWithAd.ButtonUp += HandleSkipWithAd;
    // Ties this menu to the unlock-level ad variant; removed again in OnDestroy.
    VideoAdRequest.RegisterVideoAdMenu(menuName, VideoAdRequest.VideoAdVariant.UNLOCK_LEVEL);
  }

  private void OnDestroy()
  {
    if (skipLevelIAP != null)
      skipLevelIAP.ButtonUp -= HandleSkipWithIAP;
    if (skipLevelWithAd != null)
      skipLevelWithAd.ButtonUp -= HandleSkipWithAd;
    VideoAdRequest.VideoAdCycleCompleted -= HandleVideoAdCycleCompleted;
    VideoAdRequest.VideoAdCycleCanceled -= HandleVideoAdCycleCanceled;
    VideoAdRequest.VideoAdCycleFailed -= HandleVideoAdCycleFailed;
    VideoAdRequest.RemoveVideoAdMenu(menuName);
  }

  private void HandleSkipWithIAP(Button obj)
  {
    // Store handlers are attached only for the length of one attempt and detach on success or
    // failure.
    ChangeInAppHAndlersAttachment(true);
    StoreManager.Instance.TryPurchuase(IAPItemID.iap_skip_level);
  }

  private void HandleSkipWithAd(Button obj)
  {
    // The store handlers are attached here as well, although the ad path unlocks through
    // HandleVideoAdCycleCompleted.
    ChangeInAppHAndlersAttachment(true);
    // Ad handlers are attached per attempt, and each outcome handler detaches all three, so only
    // one outcome is handled.
    VideoAdRequest.VideoAdCycleCompleted += HandleVideoAdCycleCompleted;
    VideoAdRequest.VideoAdCycleCanceled += HandleVideoAdCycleCanceled;
    VideoAdRequest.VideoAdCycleFailed += HandleVideoAdCycleFailed;
    VideoAdRequest.ShowVideoAdOnly(VideoAdRequest.VideoAdVariant.UNLOCK_LEVEL);
  }

  private void HandleVideoAdCycleFailed(VideoAdRequest.VideoAdVariant videoAdVariant)
  {
    VideoAdRequest.VideoAdCycleCompleted -= HandleVideoAdCycleCompleted;
    VideoAdRequest.VideoAdCycleCanceled -= HandleVideoAdCycleCanceled;
    VideoAdRequest.VideoAdCycleFailed -= HandleVideoAdCycleFailed;
    // Close the skip menu before opening the notice, so only the notice remains.
    MenuManager.Instance.CloseMenu(menuName);
    Debug.Log("FAILED SKIP");
    MenuManager.Instance.OpenMenu("VideoAdNotAvailableMenu", true);
  }

  private void HandleVideoAdCycleCanceled(VideoAdRequest.VideoAdVariant videoAdVariant)
  {
    VideoAdRequest.VideoAdCycleCompleted -= HandleVideoAdCycleCompleted;
    VideoAdRequest.VideoAdCycleCanceled -= HandleVideoAdCycleCanceled;
    VideoAdRequest.VideoAdCycleFailed -= HandleVideoAdCycleFailed;
    MenuManager.Instance.CloseMenu(menuName);
    Debug.Log("CANCELED SKIP");
    MenuManager.Instance.OpenMenu("VideoAdCanceledMenu", true);
  }

  private void HandleVideoAdCycleCompleted(VideoAdRequest.VideoAdVariant videoAdVariant)
  {
    VideoAdRequest.VideoAdCycleCompleted -= HandleVideoAdCycleCompleted;
    VideoAdRequest.VideoAdCycleCanceled -= HandleVideoAdCycleCanceled;
    VideoAdRequest.VideoAdCycleFailed -= HandleVideoAdCycleFailed;
    Debug.Log("COMPLETED SKIP");
    // A completed ad grants the same unlock as a bought skip by passing the skip item ID.
    StartCoroutine(WaitAndUnlock(IAPItemID.iap_skip_level.ToString()));
  }

  public void ChangeInAppHAndlersAttachment(bool attachmentState)
  {
    if (attachmentState)
    {
      StoreManager.Instance.InAppPurchuaseSuccess += HandleStoreManagerInstanceInAppPurchuaseSuccess;
      StoreManager.Instance.InAppPurchuaseFail += HandleStoreManagerInstanceInAppPurchuaseFail;
    }
    else
    {
      StoreManager.Instance.InAppPurchuaseSuccess -= HandleStoreManagerInstanceInAppPurchuaseSuccess;
      StoreManager.Instance.InAppPurchuaseFail -= HandleStoreManagerInstanceInAppPurchuaseFail;
    }
  }

  private void HandleStoreManagerInstanceInAppPurchuaseFail(string obj) => ChangeInAppHAndlersAttachment(false);

  private void HandleStoreManagerInstanceInAppPurchuaseSuccess(string iapID)
  {
    ChangeInAppHAndlersAttachment(false);
    // Every successful purchase ends up here, but WaitAndUnlock acts only for the skip-level ID.
    StartCoroutine(WaitAndUnlock(iapID));
  }

  private IEnumerator WaitAndUnlock(string iapID)
  {
    // Waits two frames before unlocking and using the item.
    yield return StartCoroutine(Util.WaitForFrames(2));
    if (iapID == IAPItemID.iap_skip_level.ToString())
    {
      // Unlocks the level after the current one for the current mode, difficulty and vehicle.
      LevelScoreDataManager.Instance.UnlockLevel(GameSettings.Instance.levelSettings.GameMode, GameSettings.Instance.levelSettings.GameDifficulty, GameSettings.Instance.levelSettings.VehicleType, GameManager.Instance.LevelIndex + 1);
      // The skip item is consumed after the unlock, also when the unlock came from an ad.
      StoreManager.Instance.UseConsumableItem(IAPItemID.iap_skip_level);
      MenuManager.Instance.CloseMenu(menuName);
    }
  }
}
