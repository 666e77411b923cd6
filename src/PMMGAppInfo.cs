/*
 * Collects promoted app entries in two static lists, one for apps and one for banners, each
 * created on its first add. Every entry's icon name is its id behind a list-specific prefix; for
 * example, id "42" gives "PMII_42" as an app and "PMMGB_42" as a banner.
 */
using System.Collections.Generic;

public class PMMGAppList {

	public static List<PMMGAppInfo> mgAppList = null;
	private const string II_PREFIX = "PMII_";

	public static List<PMMGAppInfo> mgBannerList;
	private const string IB_PREFIX = "PMMGB_";

	public static void ClearMGAppList()
	{
		// Emptying before nulling also clears any list reference a caller kept; after this, both
		// lists read as null until the next add.
		if (mgAppList != null) mgAppList.Clear();
		if (mgBannerList != null) mgBannerList.Clear();

		mgAppList = null;
		mgBannerList = null;
	}

	public static void AddMGApp(string appid, int priority, string title, string text, float rating)
	{
		if (mgAppList == null)
		{
			mgAppList = new List<PMMGAppInfo>();
		}

		PMMGAppInfo newMGApp = new PMMGAppInfo(appid, priority, title, text, rating, II_PREFIX);

		mgAppList.Add(newMGApp);
	}

	public static void AddMGBanner(string appid, int priority, float rating)
	{
		if (mgBannerList == null)
		{
			mgBannerList = new List<PMMGAppInfo>();
		}
		
		// Banners carry no title or text, only empty strings.
		PMMGAppInfo newMGApp = new PMMGAppInfo(appid, priority, string.Empty, string.Empty, rating, IB_PREFIX);
		
		mgBannerList.Add(newMGApp);
	}
}

public class PMMGAppInfo {
	
	public string appId;
	public string iconInResources;
	public int priority;

	public string title;
	public string text;
	public float rating;
	
	public PMMGAppInfo(string appid, int priority, string title, string text, float rating, string prefix)
	{
		this.appId = appid;
		this.iconInResources = prefix + appid;
		this.priority = priority;

		this.title = title;
		this.text = text;
		this.rating = rating;
	}

	public void SetPriority(int priority)
	{
		this.priority = priority;
	}
}
