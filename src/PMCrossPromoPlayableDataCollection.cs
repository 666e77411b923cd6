/// <summary>
/// Addresses of the playable cross-promo ads, from the remote parameters (empty when unset).
/// </summary>
public static class PMCrossPromoPlayableDataCollection
{
	public static string getPlayableAdURL_inter()
	{
		return PluginManager.GetRemoteParameter("PM_PLAYABLE_INTER_URL");
	}

	public static string getPlayableAdURL_video()
	{
		return PluginManager.GetRemoteParameter("PM_PLAYABLE_VIDEO_URL");
	}
}
