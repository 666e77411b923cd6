/// <summary>
/// Per-app counters, one per impression type plus a total, all starting at 0 and raised by the
/// tracker.
/// </summary>
public class PMAppImpression
{
    public string appId = null;
    public int all = 0;
    public int ii = 0;
    public int cpInter = 0;
    public int cpBanner = 0;
    public int mgBanner = 0;
    public int mgIcon = 0;
    public int screenAd = 0;

    public PMAppImpression(string appId)
    {
        this.appId = appId;
    }
}
