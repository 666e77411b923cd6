/*
 * Keeps a lazily created singleton component, parented under the plugin manager, that counts
 * impressions and requests per app and holds a list of running plugin activities. Static methods
 * forward to the instance, and the first call creates its GameObject and initializes the
 * collections. Impressions and requests live in separate per-app dictionaries but share the same
 * record type and increment code. Activities are added with a fresh id and removed either by id or
 * by type and tag. In debug mode, OnGUI lists the running activities on screen.
 */
using System.Collections.Generic;
using ValvitixExtension;
using UnityEngine;
using BRANODEX.Utils;

public class PMActivityTracker : MonoBehaviour
{
    private static PMActivityTracker instance;

    /// <summary>
    /// OnGUI overwrites this with each listed activity's text in turn, so after a frame it holds
    /// the last one's text.
    /// </summary>
    public static string LastAdDisplayed = "NONE";

    /// <summary>
    /// Running activities in start order. Starting one appends it, and stopping removes the first
    /// match.
    /// </summary>
    private List<PMActivity> activitiesQueue;
    private Dictionary<string, PMAppImpression> appsImpression;
    private Dictionary<string, PMAppImpression> appsRequest;
    /// <summary>
    /// Raised by reads of interactive-icon and more-games-icon counts, not by tracking.
    /// </summary>
    private int iiImpressionCount;
    private int mgImpressionCount;

    private static PMActivityTracker Instance
    {
        get
        {
            // An existing instance is reused. Otherwise a GameObject with this component is built
            // under PluginManager.Instance and initialized before its first use, so the
            // collections exist before any forwarding call.
            if (instance != null)
            {
                return instance;
            }
            GameObject newObj = new GameObject("PMActivityTracker", new[] {typeof(PMActivityTracker)});
            newObj.transform.parent = PluginManager.Instance.transform;
            instance = (PMActivityTracker) newObj.GetComponent(typeof(PMActivityTracker));
            instance.Initialize();
            return instance;
        }
    }

    /// <summary>
    /// Adds one to the given type's count and one to the app's total.
    /// </summary>
    public static void TrackAppImpression(string appId, PMImpressionType impressionType)
    {
        if (Instance != null)
        {
            Instance.trackAppImpression(appId, impressionType);
        }
    }

    /// <summary>
    /// Returns 0 for an app that was never tracked.
    /// </summary>
    public static int CheckImpressionCount(string appId, PMImpressionType impressionType)
    {
        if (Instance != null)
        {
            return Instance.checkImpressionCount(appId, impressionType);
        }

        return 0;
    }

    public static void TrackAppRequest(string appId, PMImpressionType impressionType)
    {
        if (Instance != null)
        {
            Instance.trackAppRequest(appId, impressionType);
        }
    }

    public static int CheckRequestCount(string appId, PMImpressionType impressionType)
    {
        if (Instance != null)
        {
            return Instance.checkRequestCount(appId, impressionType);
        }

        return 0;
    }

    /// <summary>
    /// Returns the new activity's id, for a later StopTrackPluginActivity(int) call.
    /// </summary>
    public static int StartTrackPluginActivityAndGetId(PMActivityType activityType, string pluginTag)
    {
        if (Instance != null)
        {
            return Instance.startTrackPluginActivityAndGetId(activityType, pluginTag);
        }
        return 0;
    }

    /// <summary>
    /// Removes only the first activity that matches both type and tag.
    /// </summary>
    public static void StopTrackPluginActivity(PMActivityType activityType, string pluginTag)
    {
        if (Instance != null)
        {
            Instance.stopTrackPluginActivity(activityType, pluginTag);
        }
    }

    public static void StopTrackPluginActivity(int activityId)
    {
        if (Instance != null)
        {
            Instance.stopTrackPluginActivity(activityId);
        }
    }

    private void Initialize()
    {
        instance = this;
        activitiesQueue = new List<PMActivity>();
        appsImpression = new Dictionary<string, PMAppImpression>();
        appsRequest = new Dictionary<string, PMAppImpression>();
    }

    private void trackAppImpression(string appId, PMImpressionType impressionType)
    {
        // An app's first impression creates its record; checks for apps without a record return 0.
        if (!appsImpression.ContainsKey(appId))
        {
            PMAppImpression app = new PMAppImpression(appId);
            appsImpression.Add(appId, app);
        }
        IncreaseAppImpression(appsImpression[appId], impressionType);
    }

    private int checkImpressionCount(string appId, PMImpressionType impressionType)
    {
        if (appsImpression.ContainsKey(appId) == false)
        {
            return 0;
        }
        PMAppImpression app = appsImpression[appId];
        // all returns the total across every type; types not listed here return 0.
        switch (impressionType)
        {
            case PMImpressionType.cross_promo_banner:
                return app.cpBanner;
            case PMImpressionType.cross_promo_interstitial:
                return app.cpInter;
            case PMImpressionType.interactive_icon:
                // Reading this count also raises iiImpressionCount, and more_games_icon likewise
                // raises mgImpressionCount, so a check is not purely a read.
                iiImpressionCount++;
                return app.ii;
            case PMImpressionType.more_games_banner:
                return app.mgBanner;
            case PMImpressionType.more_games_icon:
                mgImpressionCount++;
                return app.mgIcon;
            case PMImpressionType.screen_ad:
                return app.screenAd;
            case PMImpressionType.all:
                return app.all;
            default:
                return 0;
        }
    }

    private void IncreaseAppImpression(PMAppImpression app, PMImpressionType impressionType)
    {
        // all rises on every call, even for types without their own field. For example, two banner
        // calls and one screen_ad call give cpBanner 2, screenAd 1 and all 3.
        app.all++;
        switch (impressionType)
        {
            case PMImpressionType.cross_promo_banner:
                app.cpBanner++;
                break;
            case PMImpressionType.cross_promo_interstitial:
                app.cpInter++;
                break;
            case PMImpressionType.interactive_icon:
                app.ii++;
                break;
            case PMImpressionType.more_games_banner:
                app.mgBanner++;
                break;
            case PMImpressionType.more_games_icon:
                app.mgIcon++;
                break;
            case PMImpressionType.screen_ad:
                app.screenAd++;
                break;
            default:
                break;
        }
    }

    private void trackAppRequest(string appId, PMImpressionType requestType)
    {
        // Requests are kept apart from impressions in appsRequest but counted the same way.
        if (appsRequest.ContainsKey(appId) == false)
        {
            PMAppImpression app = new PMAppImpression(appId);
            appsRequest.Add(appId, app);
        }
        IncreaseAppImpression(appsRequest[appId], requestType);
    }

    private int checkRequestCount(string appId, PMImpressionType requestType)
    {
        if (appsRequest.ContainsKey(appId) == false)
        {
            return 0;
        }
        PMAppImpression app = appsRequest[appId];
        switch (requestType)
        {
            case PMImpressionType.cross_promo_banner:
                return app.cpBanner;
            case PMImpressionType.cross_promo_interstitial:
                return app.cpInter;
            case PMImpressionType.interactive_icon:
                iiImpressionCount++;
                return app.ii;
            case PMImpressionType.more_games_banner:
                return app.mgBanner;
            case PMImpressionType.more_games_icon:
                mgImpressionCount++;
                return app.mgIcon;
            case PMImpressionType.screen_ad:
                return app.screenAd;
            case PMImpressionType.all:
                return app.all;
            default:
                return 0;
        }
    }

    private int startTrackPluginActivityAndGetId(PMActivityType activityType, string pluginTag)
    {
        PMActivity activity = new PMPluginActivity(activityType, pluginTag);
        activitiesQueue.Enqueue(activity);
        return activity.ActivityId;
    }

    private void stopTrackPluginActivity(PMActivityType activityType, string pluginTag)
    {
        for (int i = 0; i != activitiesQueue.Count; i++)
        {
            // Activities that are not PMPluginActivity never match, since the tag check needs that
            // type.
            if (activitiesQueue[i] is PMPluginActivity && activitiesQueue[i].ActivityType == activityType &&
                (activitiesQueue[i] as PMPluginActivity).PluginTag == pluginTag)
            {
                activitiesQueue.RemoveAt(i);
                break;
            }
        }
    }

    private void stopTrackPluginActivity(int activityId)
    {
        for (int i = 0; i != activitiesQueue.Count; i++)
        {
            // Ids come from a static counter that only rises, so at most one entry matches.
            if (activitiesQueue[i].ActivityId == activityId)
            {
                activitiesQueue.RemoveAt(i);
                break;
            }
        }
    }

    public void OnGUI()
    {
        if (PMLogger.DEBUG && activitiesQueue != null)
        {
            for (int i = 0; i != activitiesQueue.Count; i++)
            {
                LastAdDisplayed = activitiesQueue[i].ToString();
                // Rows stack up from the bottom in the right tenth of the screen, 30 pixels each:
                // item 0 sits at y = height - 30 and item 1 at height - 60.
                GUI.Label(new Rect(Screen.width * 0.9f, Screen.height - 30 * (i + 1), Screen.width * 0.1f, 30),
                    LastAdDisplayed);
            }
        }
    }
}
