using UnityEngine;

/// <summary>
/// Counts down while the named menu is open and presses menuTimeoutButton when time runs out; the
/// countdown is paused during ads, purchases and app pauses.
/// </summary>
public class MenuWindowTimer : MonoBehaviour
{
  public float defaultMenuTimeLimit = 5f;
  public string remoteTimeLimitKey = RemoteParamName.POPUP_TIME_LIMIT.ToString();
  public string menuWindowName;
  public Button menuTimeoutButton;
  public RoundProgress roundProgress;
  private bool pausedByEvent;

  private void Awake()
  {
    MenuManager.Instance.MenuOpen += HandleMenuOpen;
    MenuManager.Instance.MenuOpened += HandleMenuOpened;
    MenuManager.Instance.MenuClose += HandleMenuClose;
    if (roundProgress != null)
      roundProgress.TimePassed += HandleTimePassed;
    VideoAdRequest.VideoAdCycleStarted += HandleVideoAdCycleStarted;
    IAP.StoreManager.Instance.InAppPurchuaseStarted += HandleInAppPurchuaseStarted;
    IAP.StoreManager.Instance.InAppPurchuaseStoreKitStarted += HandleInAppPurchuaseStarted;
    IAP.StoreManager.Instance.InAppPurchuaseFail += HandleInAppPurchuaseFail;
  }

  private void OnApplicationPause(bool pause)
  {
    MenuWindow menu = MenuManager.Instance.GetMenu(menuWindowName);
    // An event pause wins over app pause and resume, so returning from the store or an ad does not
    // restart the countdown early.
    if (!pausedByEvent && menu != null && menu.CurrentMenuState == MenuWindow.MenuState.Open)
    {
      if (pause)
      {
        if (!roundProgress.IsPaused)
          roundProgress.PauseProgress();
      }
      else if (roundProgress.IsPaused)
        roundProgress.UnPauseProgress();
    }
  }

  private void OnDestroy()
  {
    MenuManager.Instance.MenuOpen -= HandleMenuOpen;
    MenuManager.Instance.MenuOpened -= HandleMenuOpened;
    MenuManager.Instance.MenuClose -= HandleMenuClose;
    if ((bool) roundProgress)
      roundProgress.TimePassed -= HandleTimePassed;
    VideoAdRequest.VideoAdCycleStarted -= HandleVideoAdCycleStarted;
    IAP.StoreManager.Instance.InAppPurchuaseStarted -= HandleInAppPurchuaseStarted;
    IAP.StoreManager.Instance.InAppPurchuaseStoreKitStarted -= HandleInAppPurchuaseStarted;
    IAP.StoreManager.Instance.InAppPurchuaseFail -= HandleInAppPurchuaseFail;
  }

  private void HandleInAppPurchuaseStarted(string obj) => PauseOnEvent();

  private void HandleInAppPurchuaseFail(string obj) => UnPauseOnEvent();

  private void HandleVideoAdCycleStarted(VideoAdRequest.VideoAdVariant videoAdVariant) => PauseOnEvent();

  private void PauseOnEvent()
  {
    // pausedByEvent is set only when a running countdown is paused, so a repeat start event cannot
    // stack pauses and UnPauseOnEvent stays balanced.
    if (pausedByEvent || !roundProgress.IsRunning)
      return;
    Debug.Log("PAUSE ON EVENT");
    if (!roundProgress.IsPaused)
      roundProgress.PauseProgress();
    pausedByEvent = true;
  }

  private void UnPauseOnEvent()
  {
    // Only a purchase failure resumes here; a success or a finished ad leaves the countdown paused
    // until the menu is reopened or closed.
    if (!pausedByEvent || !roundProgress.IsRunning)
      return;
    Debug.Log("UN PAUSE ON EVENT");
    if (roundProgress.IsPaused)
      roundProgress.UnPauseProgress();
    pausedByEvent = false;
  }

  private void HandleMenuOpen(MenuWindow obj)
  {
    if ((obj).name != menuWindowName)
      return;
    // Reset when the menu starts opening, then start only once it has fully opened, so the open
    // animation does not use up the time limit.
    roundProgress.ResetProgress();
  }

  private void HandleMenuOpened(MenuWindow obj)
  {
    if ((obj).name != menuWindowName)
      return;
    // Clear any event pause left from the last showing, or the new countdown would ignore app
    // resume.
    pausedByEvent = false;
    // Falls back to defaultMenuTimeLimit when the remote parameter gives no value.
    roundProgress.PlayProgress(PluginManagerUtil.GetRemoteParameterFloat(remoteTimeLimitKey, defaultMenuTimeLimit));
  }

  private void HandleMenuClose(MenuWindow obj)
  {
    if ((obj).name != menuWindowName)
      return;
    roundProgress.StopProgress();
  }

  /// <summary>
  /// Simulates a release on the timeout button, so a timeout runs the same path as a player tap.
  /// </summary>
  private void HandleTimePassed() => menuTimeoutButton.HandleColliderTouchUp(null);
}
