/*
 * Asynchronous condition that holds while video ad credit is above zero. Fulfilling subscribes to
 * the three video ad cycle events and shows an ad of the configured variant, and each cycle
 * handler unsubscribes all three before acting. Completion spends one credit and reports
 * fulfilment. Failure shows a popup and reports failure when that popup closes. Cancellation shows
 * a popup whose closing reopens the video menu.
 */
using UnityEngine;

/// <summary>
/// WatchVideoAdCondition - check if video ad credit is available, otherwise let the user watch a video ad
/// </summary>
public class WatchVideoAdCondition : ButtonConditionAsync {

    public string videosMenuName = "CrashVideoAdMenu";
    public string popupCanceledName = "VideoAdCanceledMenu";
    public string popupFailedName = "VideoAdNotAvailableMenu";
    public bool closeMenuWhenFinished = true;
    public VideoAdRequest.VideoAdVariant videoAdVariant = VideoAdRequest.VideoAdVariant.CRASH;

    protected void Awake () {
        VideoAdRequest.RegisterVideoAdMenu(videosMenuName, videoAdVariant);
    }

    /// <summary>
    /// Unsubscribes every event this component may still hold, skips the menu events when
    /// MenuManager is gone, and unregisters the menu registered in Awake.
    /// </summary>
    protected void OnDestroy () {
        VideoAdRequest.VideoAdCycleCompleted -= HandleVideoCycleComplete;
        VideoAdRequest.VideoAdCycleCanceled -= HandleVideoCycleCancel;
        VideoAdRequest.VideoAdCycleFailed -= HandleVideoAdCycleFailed;
        if (MenuManager.Instance != null) {
            MenuManager.Instance.MenuClose -= HandleMenuClose;
            MenuManager.Instance.MenuClose -= HandleCancelMenuClose;
        }
        VideoAdRequest.RemoveVideoAdMenu(videosMenuName);
    }

    private void HandleVideoAdCycleFailed (VideoAdRequest.VideoAdVariant videoAdVariant) {
        VideoAdRequest.VideoAdCycleCompleted -= HandleVideoCycleComplete;
        VideoAdRequest.VideoAdCycleCanceled -= HandleVideoCycleCancel;
        VideoAdRequest.VideoAdCycleFailed -= HandleVideoAdCycleFailed;
  
        MenuManager.Instance.CloseMenu(videosMenuName);
        // HandleMenuClose checks the closed menu's name, so closes of other menus are ignored and
        // it stays subscribed until the failure popup itself closes.
        MenuManager.Instance.MenuClose += HandleMenuClose;
        MenuManager.Instance.OpenMenu(popupFailedName, true);
    }

    void HandleMenuClose (MenuWindow obj) {
        if (obj.name == popupFailedName) {
            MenuManager.Instance.MenuClose -= HandleMenuClose;
            OnConditionFailedEvent();
        }
    }

    private void HandleVideoCycleComplete (VideoAdRequest.VideoAdVariant videoAdVariant) {
        VideoAdRequest.VideoAdCycleCompleted -= HandleVideoCycleComplete;
        VideoAdRequest.VideoAdCycleCanceled -= HandleVideoCycleCancel;
        VideoAdRequest.VideoAdCycleFailed -= HandleVideoAdCycleFailed;

        // With closeMenuWhenFinished false, the video menu stays open after a completed ad.
        if (closeMenuWhenFinished) {
            MenuManager.Instance.CloseMenu(videosMenuName);
        }

        VideoAdRequest.UseVideoAdCredit();
        OnConditionFullfilled();
    }

    private void HandleVideoCycleCancel (VideoAdRequest.VideoAdVariant videoAdVariant) {
        VideoAdRequest.VideoAdCycleCompleted -= HandleVideoCycleComplete;
        VideoAdRequest.VideoAdCycleCanceled -= HandleVideoCycleCancel;
        VideoAdRequest.VideoAdCycleFailed -= HandleVideoAdCycleFailed;
        MenuManager.Instance.CloseMenu(videosMenuName);
        MenuManager.Instance.MenuClose += HandleCancelMenuClose;
        MenuManager.Instance.OpenMenu(popupCanceledName, true);
    }

    void HandleCancelMenuClose (MenuWindow obj) {
        if (obj.name == popupCanceledName) {
            MenuManager.Instance.MenuClose -= HandleCancelMenuClose;
            // Reopening the video menu does not resubscribe the cycle handlers; those are attached
            // only in TryFulfilling.
            MenuManager.Instance.CloseMenu(obj.name);
            MenuManager.Instance.OpenMenu(videosMenuName, true);
        }
    }

    public override bool IsFullfiled () {
        if (VideoAdRequest.VideoAdCredit > 0) {
            return true;
        } else {
            return false;
        }
    }

    public override void TryFulfilling () {
        // Handlers are attached before the ad is shown so that a cycle result raised during the
        // call is still received.
        VideoAdRequest.VideoAdCycleCompleted += HandleVideoCycleComplete;
        VideoAdRequest.VideoAdCycleCanceled += HandleVideoCycleCancel;
        VideoAdRequest.VideoAdCycleFailed += HandleVideoAdCycleFailed;

        VideoAdRequest.ShowVideoAdOnly(videoAdVariant);
    }
}
