/*
 * Connects a tag-based web ad backend to the game's interstitial and rewarded-video interfaces.
 * Initialize creates a separate manager object and subscribes to its load-success, load-fail and
 * display callbacks. Those handlers are the only places that change the availability flags. Cache
 * calls pass a URL from PMCrossPromoPlayableDataCollection and the name "interstitial" or "video"
 * to PMWKTagsBinding.LoadTag. Show calls pass the same name to ShowTag, and the callbacks compare
 * against these exact strings, so they must stay in sync. A successful display clears that type's
 * flag, so each show needs a new cache call first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class IOSPMWKTagsProvider : MonoBehaviour, IProvider, IAdsProvider, ICachedInterstitial, IInterstitialTracking, IVideoTracking, IVideoAds
{



    bool whileShowInterstitial = false;
	bool whileShowVideo = false;
	
	PMWKTagsManager manager;

	/// <summary>
	/// Placement-to-markup map that GetTag checks first; the shown code adds no entries, so lookups
	/// fall through to the downloaded default files.
	/// </summary>
	Dictionary<string,string> tags;
    bool isVideoAvailable = false;
    bool isInterstitialAvailable = false;

    /// <summary>
    /// This string is used three ways at once: as a placement name, as a PlayerPrefs key and as a
    /// file name. GetNewTagFile writes both the file and the key under its tagName, so GetTag finds
    /// the file only when that tagName equals this constant.
    /// </summary>
    const string defaultInter = "default_wk_inter_tag";

    const string defaultVideo = "default_wk_video_tag";

    private bool adLoaded = false;



    #region IProvider implementation

    private bool isProviderEnable = true;
    public bool IsProviderEnable
    {
        get
        {
            return isProviderEnable;
        }
        set
        {
            isProviderEnable = value;
        }
    }
    public event AdAction FalseBackFromBackgroundEvent;

    /// <summary>
    /// Both this object and the new manager object are parented under parent. Calling this twice
    /// creates a second manager and replaces the tags map.
    /// </summary>
    public void Initialize(Transform parent,string[] ids)
	{
		GameObject pmWebObject = new GameObject("PMWKTagsManager");				
		this.manager = pmWebObject.AddComponent<PMWKTagsManager>();

		this.transform.parent = parent;
		pmWebObject.transform.parent = parent;

		tags = new Dictionary<string,string>();

		manager.PMWKTagsLoadSuccesEvent += LoadSucces;
		manager.PMWKTagsLoadFailEvent+= LoadFail;
		manager.PMWKTagsDisplayDidSucceedEvent += DisplaySuccess;
	}

	/// <summary>
	/// Must be started with StartCoroutine. On success it writes the response text to a file named
	/// tagName in the XML directory and then sets a PlayerPrefs marker of 1 under the same key.
	/// GetTag reads the file only when that marker exists, so on error nothing changes and any
	/// earlier file and marker remain.
	/// </summary>
	IEnumerator GetNewTagFile(string url, string tagName)
	{
		WWW www = new WWW(url);
		yield return www;
		if(www.isDone && string.IsNullOrEmpty(www.error))
		{
			string path = XmlLoader.GetXmlDirectoryPath()+"/"+tagName;
			FileInfo saveFile = new FileInfo(path);
			
			// File.WriteAllText fails if the directory does not exist, so the directory is created
			// first.
			if (!saveFile.Directory.Exists) {
				Directory.CreateDirectory(saveFile.Directory.FullName);
			}
			File.WriteAllText(path,www.text);
			PlayerPrefs.SetInt(tagName,1);
		}
	}

    #endregion

    #region IAdsProvider implementation

    public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;

	private void OnEndOfAd ()
	{
		if (EndOfAdEvent != null)
		{
			EndOfAdEvent ();
		}
	}

	private void OnAdFail ()
	{
		if (AdFailEvent != null)
		{
			AdFailEvent ();
		}
	}

	private void OnEndOfMoreGames ()
	{
		if (EndOfMoreGamesEvent != null)
		{
			EndOfMoreGamesEvent ();
		}
	}

	/// <summary>
	/// Returns true regardless of availability; the real outcome arrives later through
	/// DisplaySuccess or LoadFail.
	/// </summary>
	public bool ShowAd (string variant)
	{
        Debug.Log("==== tags provider ShowAd");

        PMWKTagsBinding.ShowTag("interstitial");
        return true;
    }

    public bool ShowMoreGames (string variant)
	{

		return false;
    }
    public bool IsAdShowed
    {
        get
        {
            return false;
        }
    }


    #endregion

    #region ICachedInterstitial implementation

    public void CacheInterstitial(string variant)
    {
        // The availability flag is set by the load result (LoadSucces, LoadFail).
        PMWKTagsBinding.LoadTag(PMCrossPromoPlayableDataCollection.getPlayableAdURL_inter(),"interstitial");
    }

    public bool IsInterstitialCached()
    {
        return isInterstitialAvailable;
    }

    #endregion

    /// <summary>
    /// Lookup order is the dictionary entry, then, for the two default names only, the downloaded
    /// file if its PlayerPrefs marker and the file both exist. Anything else gives an empty string.
    /// For example, "default_wk_inter_tag" with no map entry, the marker set and the file present
    /// returns the file text; if the file has been deleted, it returns "".
    /// </summary>
    private string GetTag(string placement)
    {
        if (this.tags == null)
        {
            this.tags = new Dictionary<string, string>();
        }

        if (tags.ContainsKey(placement))
        {     
            return tags[placement];
        }
        else if (placement == defaultInter)
        {
            if (PlayerPrefs.HasKey(defaultInter))
            {
                string file = XmlLoader.GetXmlDirectoryPath() + "/" + defaultInter;
                FileInfo fileInfo = new FileInfo(file);

                if (fileInfo.Exists)
                {
                    return File.ReadAllText(file);
                }
            }
        }
        else if (placement == defaultVideo)
        {
            if (PlayerPrefs.HasKey(defaultVideo))
            {
                string file = XmlLoader.GetXmlDirectoryPath() + "/" + defaultVideo;
                FileInfo fileInfo = new FileInfo(file);

                if (fileInfo.Exists)
                {
                    return File.ReadAllText(file);
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Raises AdFailEvent after the current frame finishes rendering instead of synchronously; it
    /// has to be started as a coroutine.
    /// </summary>
    IEnumerator WaitBeforeAdFail()
	{
		yield return new WaitForEndOfFrame();
		OnAdFail();
	}

    #region IInterstitialTracking implementation

    public event AdActionDoubleString GetInterstitialRequestEvent;

    public event AdActionString InterstitialCachedSuccessfulEvent;

    public event AdActionString InterstitialCachedFailEvent;

    public event AdActionString InterstitialClickedEvent;

    public event AdActionString InterstitialDisplayEvent;

    #endregion

    /// <summary>
    /// Marks the loaded type available; only "video" is reported here, an interstitial load success
    /// raises no event.
    /// </summary>
    private void LoadSucces(string type)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("IOSPMWKTagsProvider :: LoadSucces");
        }

        if (type == "interstitial")
        {
            isInterstitialAvailable = true;
        }
        if (type == "video")
        {
            isVideoAvailable = true;
            if (VideoCachedSuccessfulEvent != null)
            {
                VideoCachedSuccessfulEvent("MZ");
            }
        }
       
    }

    /// <summary>
    /// Matches the names the load calls pass, "interstitial" or "video", and clears that type's
    /// availability.
    /// </summary>
    private void LoadFail(string placement)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("IOSPMWKTagsProvider :: LoadFail");
        }

        if (placement == "interstitial")
        {
            whileShowInterstitial = false;
            isInterstitialAvailable = false;
            if (this.InterstitialCachedFailEvent != null)
            {
                InterstitialCachedFailEvent("MZ");
            }
        }
        else if (placement == "video")
        {
            whileShowVideo = false;
            isVideoAvailable = false;
            if (VideoCachedFailEvent != null)
            {
                VideoCachedFailEvent("MZ");
            }
        }
    }

    /// <summary>
    /// For each type, the events fire before the availability flag is cleared, so a subscriber that
    /// queries IsInterstitialCached or IsVideoAvailable inside its handler still sees true.
    /// </summary>
    private void DisplaySuccess(string type)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("IOSPMWKTagsProvider :: DisplaySuccess");
        }

        if (type == "interstitial")
        {
            whileShowInterstitial = false;
            if (this.InterstitialDisplayEvent != null)
            {
                InterstitialDisplayEvent("MZ");
            }
            // Interstitial display is treated as the end of the ad; EndOfAdEvent fires here, not
            // on close.
            OnEndOfAd();

            isInterstitialAvailable = false;
        }
        else if (type == "video")
        {
            whileShowVideo = false;
            if (VideoDisplayEvent != null)
            {
                VideoDisplayEvent("MZ");
            }

            if(VideoWatchedWithSuccessEvent != null)
            {
                // The reward amount is fixed at 1 per display, and a display alone counts as a
                // completed watch; no cancel or fail-while-watching event is raised here.
                VideoWatchedWithSuccessEvent(1);
            }

            isVideoAvailable = false;
        }
    }

    #region IVideoTracking implementation
    public event AdActionInt VideoWatchedWithSuccessEvent;

    public event AdAction FailWhileWathchingVideoEvent;

    public event AdAction VideoWatchingCaneceledEvent;

    public event AdActionDoubleString GetVideoRequestEvent;

    public event AdActionString VideoCachedSuccessfulEvent;

    public event AdActionString VideoCachedFailEvent;

    public event AdActionString VideoClickEvent;

    public event AdActionString VideoDisplayEvent;
    #endregion

    #region IVideoAds implementation

   

    /// <summary>
    /// True only between a "video" LoadSucces and the next video LoadFail or DisplaySuccess.
    /// </summary>
    public bool IsVideoAvailable()
    {
        return isVideoAvailable;
    }

    public void CacheVideo(string variant)
    {
        PMWKTagsBinding.LoadTag(PMCrossPromoPlayableDataCollection.getPlayableAdURL_video(),"video");
    }

    /// <summary>
    /// Does not check isVideoAvailable itself; the result comes back through DisplaySuccess or
    /// LoadFail.
    /// </summary>
    public void ShowVideoForCoin(string variant)
    {
        PMWKTagsBinding.ShowTag("video");
    }

    public PMVideoAvailability Availability
    {
        get
        {
            return PMVideoAvailability.after_cache;
        }
    } 

    private bool isVideoEnable = true;
    public bool IsVideoEnable
    {
        get
        {
            return isVideoEnable;
        }

        set
        {
            this.isVideoEnable = value;
        }
    }

    #endregion
    
}
