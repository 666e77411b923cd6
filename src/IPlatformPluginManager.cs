/*
 * Declares the one contract through which the game reaches platform services: ads, banners and
 * rewarded video, leaderboards and achievements, in-app purchases, cloud saves, popups and
 * prompts, sharing, Facebook and Twitter, notifications and analytics. Most requests are void
 * methods. Their outcomes can only reach the caller through the events declared first, so a
 * handler has to be attached before the call it listens for. Synchronous queries such as
 * IsInappBought, IsAdCached or GetDeviceType return directly. The only shared state exposed is
 * read-only: parameter dictionaries, pending pushes, and the readiness and first-session flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IPlatformPluginManager
{
    /// <summary>
    /// The events below mostly come in success and fail pairs. Each carries nothing, a string, an
    /// int, a flag or a payload, depending on what the matching request produces.
    /// </summary>
    event AdActionString StartWithShortcutItemEvent;
    event AdActionStrings CheckAppsInstalledEvent;
    event AdAction DisableAllTouchesEvent;
    event AdAction EnableAllTouchesEvent;
    event AdAction EndOfAdEvent;
    event AdAction AdFailEvent;
    event AdActionDoubleString GetWorldRankWithLeaderboardKeyEvent;
    event AdActionDoubleString GetBestRankWithLeaderboardEvent;
    event AdActionString GetWorldRankSucesfullEvent;
    event AdAction GetWorldRankFailEvent;
    event AdAction LoginInGCSuccessfullEvent;
    event AdAction LoginInGCFailEvent;
    event AdAction LoggedOutGCEvent;
    event AdActionString GetBestRankSuccessEvent;
    event AdAction GetBestRankFailEvent;
    event AdActionInt CheckCloudSuccessEvent;
    event AdAction CheckCloudFailEvent;
    /// <summary>
    /// Hands over the loaded save as raw bytes and leaves decoding to the subscriber, so the
    /// subscriber must read them in the same layout it passed to SaveGame.
    /// </summary>
    event AdAction<byte[]> LoadCloudSuccessEvent;
    event AdAction LoadCloudFailEvent;
    event AdAction SaveCloudSuccessEvent;
    event AdAction SaveCloudFailEvent;
    event AdActionString SelectCloudSuccessEvent;
    event AdAction SelectCloudFailEvent;
    event AdAction BackFromBackgroundEvent;
    event AdAction PluginManagerMakePauseEvent;
    event AdAction PluginManagerIsReadyEvent;
    event AdActionString StoreFailToOpenEvent;
    event AdActionString StoreIsOpenEvent;
    event AdActionString StoreWasClosedEvent;
    event AdAction<string, bool> PurchaseSucesfullEvent;
    event AdActionString PurchaseFailEvent;
    event AdAction RestoreInappsSuccessfullEvent;
    event AdAction RestoreInappsFailEvent;
    event AdAction InitInappsSuccessfullEvent;
    event AdAction InitInappsFailEvent;
    event AdActionString PopupButtonClickEvent;
    event AdAction PopupCancelledEvent;
    event AdActionString PromptWithOneFieldFinishedEvent;
    event AdActionDoubleString PromptWithTwoFieldFinishedEvent;
    event AdAction PromptCancelledEvent;
    event AdAction UpdatePopupFinnishedEvent;
    event AdAction InterstitialWillShowEvent;
    event AdActionString InterstitialDisplayedEvent;
    event AdActionString InterstitialClickedEvent;
    event AdActionString VideoDisplayedEvent;
    event AdActionString VideoClickedEvent;
    /// <summary>
    /// This event and the next three are typed with PMActionString from PMActions instead of the Ad
    /// delegates used by every other event. Their handlers must match that delegate's single string
    /// parameter.
    /// </summary>
    event PMActionString InterstitialRequestedEvent;
    event PMActionString VideoRequestedEvent;
    event PMActionString InterstitialAvailableEvent;
    event PMActionString VideoAvailableEvent;
    event AdActionInt VideoWatchedWithSuccessEvent;
    event AdAction FailWhileWathchingVideoEvent;
    event AdAction VideoWatchingCancelledEvent;
    event AdAction FailWhileShowingOfferWallEvent;
    event AdActionInt EarnPointsByOfferWallEvent;
    event AdAction<int, string> GetOfferWallPointsEvent;
    event AdActionInt GetAllOfferWallPointsEvent;
    event AdAction FailToGetOfferWallPointsEvent;
    event AdActionString ThumbnailReadyAtFilePathEvent;
    event AdAction ThumbnailLoadErrorEvent;
    /// <summary>
    /// Delivers a loaded Texture2D, while ThumbnailReadyAtFilePathEvent above reports only a path
    /// string.
    /// </summary>
    event AdAction<Texture2D> ThumbnailLoadSuccessEvent;
    event AdAction<Dictionary<string, object>> LaunchAfterLocalNotificationEvent;
    event AdAction LaunchAfterRemoteNotificationEvent;
    event AdAction<IDictionary> LaunchAfterRemoteNotificationWithParamsEvent;
    event AdAction RefreshConfigSuccessEvent;
    event AdAction RefreshConfigFailEvent;
    event AdAction RateThisAppSuccessEvent;
    event AdAction RateThisAppFailEvent;
    event AdAction RateThisAppWasOpenEvent;
    event AdAction<int, int> InteractiveIconWasShownEvent;
    event AdAction<int, int> InteractiveIconWasHiddenEvent;
    event AdActionString TwitterFollowFailEvent;
    event AdActionString TwitterFollowSuccessEvent;
    event AdActionString TwitterCheckFollowFailEvent;
    event AdAction<string, bool> TwitterCheckFollowSuccessEvent;
    event AdAction FacebookIsInitializedEvent;
    /// <summary>
    /// Two login completion events exist. This one carries a PMFacebookInfo holding only id and
    /// name. The next carries the SDK's own ILoginResult, which ties this contract to the Facebook
    /// SDK for Unity.
    /// </summary>
    event AdAction<PMFacebookInfo> FacebookLoginCompletedEvent;
    event AdAction<Facebook.Unity.ILoginResult> FacebookLoginCompletedWithResultEvent;
    event AdAction FacebookLoginFailEvent;
    event AdAction FacebookLogoutEvent;
    event AdAction FacebookInviteCompletedEvent;
    event AdAction FacebookInviteFailEvent;
    event AdAction FacebookShareCompletedEvent;
    event AdAction FacebookShareFailEvent;
    event AdAction FacebookAppRequestCompletedEvent;
    event AdAction FacebookAppRequestFailEvent;
    event AdActionString FacebookDeepLinkingEvent;
    event AdAction LaunchAfterFBNotificationEvent;
    event AdActionDoubleString ReceivePushEvent;
    event AdActionTripleString ReceivePushWithParamsEvent;
    event AdActionString FailToGetRewardEvent;
    event AdAction<string, int> GetRewardSuccessEvent;

    /// <summary>
    /// Exposed get-only, which stops callers from replacing the dictionary but not from editing its
    /// contents; LocalParameters below behaves the same way.
    /// </summary>
    Dictionary<string, string> RemoteParameters { get; }

    List<PMPush> PMPushes { get; }

    Dictionary<string, string> LocalParameters { get; }

    /// <summary>
    /// A polled flag, useful when readiness may have been signalled before a handler was attached.
    /// </summary>
    bool IsPluginManagerReady { get; }

    bool IsFirstSession { get; }

    void RegisterPush();
    void Initialize();
    void IsInitialized();
    void ChangeConsents();
    void ShowAdIfPossible(bool rateIsAppAvailable);
    void ShowAdWithVariant(string adVariant, bool alwaysShow);
    /// <summary>
    /// IsAdCached, CacheAdWithVariant and ShowCachedAdWithVariant all take the same variant string.
    /// A caller can cache a variant early and check IsAdCached with that string before showing it.
    /// </summary>
    bool IsAdCached(string adVariant);
    void CacheAdWithVariant(string adVariant);
    void ShowCachedAdWithVariant(string adVariant);
    void ShowBanner(BannerPosition bannerPosition);
    void ShowBannerWithVariant(string bannerVariant, BannerPosition bannerPosition);
    void HideBanner();
    void ShowScreenAd();
    void HideScreenAd();
    /// <summary>
    /// BlockAllAds and UnlockAllAds form an on and off pair. ShowVideoForCoin has a separate
    /// ignoreBlockAllAds parameter.
    /// </summary>
    void BlockAllAds();
    void UnlockAllAds();
    void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope);
    void ShowLeaderboards(LeaderboardTimeScope timeScope);
    bool IsAchievementReached(string achievementId);
    /// <summary>
    /// Progress is reported in one of two ways: a float percent here, or an int step count through
    /// ReportAchievementStep.
    /// </summary>
    void ReportAchievement(string achevemenetId, float percent);
    void ReportAchievementStep(string achevemenetId, int step);
    void ResetAchievements();
    void ShowAchievements();
    void ReportScore(int score, string leaderboardId);
    void GetWorldRank(string leaderboard);
    void GetLeaderboardBestScore(string leaderboardId, LeaderboardTimeScope timeScope);
    string GetGameCenterPlayerName();
    void GameCenterLogIn();
    void GameCenterLogOut();

    bool displayGameCenterIcon { get; }

    bool GameCenterIsSignedIn();
    /// <summary>
    /// Takes the whole key array at once. The buy, consume, price and ownership calls below each
    /// take a single key string.
    /// </summary>
    void InitInapps(string[] keys);
    void BuyInapp(string key);
    /// <summary>
    /// There are three BuyInapp overloads: key only, key with type and offer name, or key with a
    /// consumable flag.
    /// </summary>
    void BuyInapp(string key, string type, string offerName);
    void BuyInapp(string key, bool isConsumable);
    void ConsumeInapp(string key);
    bool IsInappBought(string key);
    bool InappBoughtForRealMoney(string key);
    bool IsInappLock(string key);
    void RestoreInapps();
    void DisplayAppInStore(string appId);
    void DisplayAppInStore(string appId, string campaignId, string affiliateId);
    void DisplayAppInStore(string appId, string banner);
    void OpenWebView(string url);
    void OpenSupport();
    void DisplayAppReviewPage(string appId);
    void RequestReview();
    void ShowMoreGames();
    int CountMoreGames();
    void ShowPopup(string title, string message, string[] buttons);
    void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete);
    void ShowUpdatePopup();
    bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML);
    bool ShowMailComposer(string toAddress, string subject, string text, string imageUrl);
    bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML);
    bool ShowSMSComposer(string body);
    bool ShowSMSComposer(string[] recipients, string body);
    bool IsSMSAvailable();
    bool IsEmailAvaileable();
    string GetInappCurrencyCode(string key);
    /// <summary>
    /// Returns the price as a string and writes the currency symbol into priceSymbol, so every
    /// caller must supply an out variable even when it needs no symbol.
    /// </summary>
    string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol);
    string GetInappPriceWithoutSpecialCharacters(string key);
    string GetAppLink();
    /// <summary>
    /// RefreshConfig has three forms: one with no argument, one taking a URL, and one taking a
    /// ready dictionary of string pairs, the same shape as RemoteParameters.
    /// </summary>
    void RefreshConfig();
    void RefreshConfig(string configUrl);
    void RefreshConfig(Dictionary<string, string> config);
    bool IsInReview();
    void UnlockInapp(string key);
    void DisableInappUnlocking(string key);
    void CheckThatAppsAreInstalled(string[] appIds);
    bool AppIsInstalled(string appId);
    /// <summary>
    /// ShowVideoForCoin returns void, so watched, failed and cancelled outcomes arrive only through
    /// the video events above. Of those, only VideoWatchedWithSuccessEvent carries an int.
    /// </summary>
    bool IsAnyVideoAdAvaileable(string variant);
    void ShowVideoForCoin(string variant, bool ignoreBlockAllAds);
    void CacheVideo(string variant);
    void ShowOfferWall(string variant);
    void GetOfferWallPoints(string variant);
    void LogEvent(string eventName, Dictionary<string, string> parameters);
    void LogGAEvent(string[] parameters);
    void LogGAEventWithValue(string[] parameters, float value);
    /// <summary>
    /// The two overloads differ only by the trailing int score.
    /// </summary>
    void LogGAProgressionEvent(GAProgressionStatus progressionStatus, string progression1, string progression2, string progression3, int score);
    void LogGAProgressionEvent(GAProgressionStatus progressionStatus, string progression1, string progression2, string progression3);
    void LogGAResourcessEvent(GAResourceFlowType flowType, string currency, int amount, string itemType, string itemId);
    void LogGABusinessEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt);
    void SetGADimension1(GADimensionDef1 value);
    void SetGADimension2(GADimensionDef2 value);
    void SetGADimension3(GADimensionDef3 value);
    void LogFiksuEvent(string eventName);
    bool IsOpenGL2Enabled();
    PMDeviceType GetDeviceType();
    string GetDeviceTypeString();
    /// <summary>
    /// Icons are registered either by screen position and size or by scene icon id. Each kind has
    /// its own unregister call, and every removal takes a float timeToHide.
    /// </summary>
    void RegisterInteractiveIconPlace(int x, int y, int iconSize);
    void RegisterSceneInteractiveIcon(int iconID);
    void UnregisterInteractiveIconPlace(int x, int y, float timeToHide);
    void UnregisterSceneInteractiveIcon(int iconID, float timeToHide);
    void UnregisterAllInteractiveIconPlaces(float timeToHide);
    void UnregisterAllInteractiveIcons(float timeToHide);
    bool CanShowRateThisApp();
    void ShowRateThisApp();
    void CloseRateThisApp();
    bool IsFunctionalityEnableInReview(PMFunctionality functionality);
    bool IsFunctionalityEnable(PMFunctionality functionality);
    /// <summary>
    /// The share overloads vary by extras: a mail title, a Texture2D, a screen Vector2 position, or
    /// a GIF file path in the two OpenShareWithGif forms.
    /// </summary>
    void OpenSharePanel(string[] items);
    void OpenSharePanel(string shareMsg, Texture2D tex, string mailTitle);
    void OpenSharePanel(string[] items, string mailTitle);
    void OpenSharePanel(string[] items, Texture2D tex, string mailTitle);
    void OpenSharePanel(string[] items, Vector2 position);
    void OpenSharePanel(string[] items, string mailTitle, Vector2 position);
    void OpenShareWithGif(string[] items, string gifPath);
    void OpenShareWithGif(string[] items, string gifPath, Vector2 position);
    void ChangeNotificationText(string text);
    void FacebookLogin();
    void FacebookLike();
    void FacebookLike(string fbPageUrl);
    void FacebookLike(PMFBSite site);
    void FacebookInvite(string subject, string inviteMessage, string inviteLink);
    void FacebookInvite(string subject, string inviteMessage, string inviteLink, List<string> toFBUsers);
    void FacebookShare(string subject, string link, string picture, string shareMessage);
    void FacebookShareWithTexture(string subject, string link, Texture2D pictureUrl, string shareMessage);
    void FacebookShareForMacOS(string shareMessage, string shareLink);
    void FacebookShareForMacOS(string subject, string link, string picture, string shareMessage, string redirectUrl);
    void FacebookLogout();
    /// <summary>
    /// Graph requests report through their own Action&lt;string, object&gt; completion handler
    /// instead of the events above. The shorter overloads drop the HTTP method and the parameters.
    /// </summary>
    void FacebookGraphRequest(string path, HTTPMethod httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler);
    void FacebookGraphRequest(string path, HTTPMethod httpMethod, Action<string, object> completionHandler);
    void FacebookGraphRequest(string path, Action<string, object> completionHandler);
    void FacebookAppRequest(string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, Action<string, object> completionHandler);
    string FacebookUserId();
    string FacebookAccessToken();
    bool IsFacebookLoggedIn();
    bool IsFacebookInitialized();
    bool CanUserTweet();
    void Tweet(string status);
    void Tweet(string status, string pathToImage);
    void Tweet(string status, string pathToImage, string link);
    void TweetWithTexture(string status, Texture2D texture, string link);
    void TweetWithUrlGraphic(string status, string url, string link);
    void TwitterFollow(string twitterUser);
    void CheckTwitterFollow(string twitterUser);
    void CopyToClipboard(string clipboard);
    string PasteFromClipboard();
    void SetPushNotificationAlert(bool enable);
    bool IsWhatsAppAvailable();
    void SendWhatsAppMessage(string message);
    /// <summary>
    /// Cloud save calls are addressed by file name. SaveGame has an overload that adds a second
    /// byte array for a texture. Results return through the Cloud success and fail events at the
    /// top.
    /// </summary>
    void CheckCloudSaves();
    void ShowSelectUI();
    void SaveGame(string fileName, byte[] data);
    void SaveGame(string fileName, byte[] data, byte[] texture);
    void DeleteGame(string fileName);
    void LoadGameData(string fileName);
    void SendView(string appScreen);
    void SendEvent(string category, string action, string label);
    void SendEvent(string category, string action, string label, long value, string key, string val);
    void SendTiming(string category, long intervalInMilliseconds);
    void SetKey(string key, string value);
    void EnableAdvertisingIdCollection();
    void ClearKey(string key);
    void SetLogLevel(GPLogLevel logLevel);
    void SetDryRun(bool mode);
    /// <summary>
    /// Both CreateTransaction and CreateItem take transactionId as their first argument, which is
    /// the only value they share.
    /// </summary>
    void CreateTransaction(string transactionId, string affiliation, float revenue, float tax, float shipping, string currencyCode);
    void CreateItem(string transactionId, string name, string sku, string category, float price, int quantity, string currencyCode);
    void SetInGameplay(bool inGameplay);
    void BlockAdsAfterBuyingInapp();
    /// <summary>
    /// repeatInterval is a PMCalendarUnit, whose members are single-bit values running from Era = 2
    /// to Quarter = 2048.
    /// </summary>
    void ScheduleNotificationForDailyBonus(string message, DateTime fireDate, PMCalendarUnit repeatInterval);
    /// <summary>
    /// The parameters here are an untyped IDictionary. A launch from a local notification is
    /// reported as a Dictionary&lt;string, object&gt; through LaunchAfterLocalNotificationEvent.
    /// </summary>
    void ScheduleGameNotification(string message, DateTime fireDate, IDictionary parameters);
    void ClearNotificationForDailyBonus();
    void ClearGameNotifications();
    void ClearReceivedLocalNotifications();
    void GetRewardForCode();
    int GetAvailableIconsCount();
    string GetDeviceLocalization();
    string GetDeviceLanguage();
    void BlockBackFromBackground();
    /// <summary>
    /// SetGameState and GetGameState work on one PMGameState value: gameplay, main_menu or store.
    /// SetInGameplay is a separate bool setter.
    /// </summary>
    void SetGameState(PMGameState state);
    bool DoIHaveNewestVersion();
    bool IsAdVisible();
    PMGameState GetGameState();
}
