using System.Globalization;

/// <summary>
/// Names of the remote parameters the game reads; a name ending in "_" is completed by its user.
/// </summary>
public enum RemoteParamName
{
	VIDEO_AD_ITEM_COUNT_,
	DISPLAY_BUILD_INFO,
	DISABLE_CONFIG_GESTURE,
	POPUP_TIME_LIMIT
}

/// <summary>
/// Typed reads of remote parameters: a missing or malformed value gives the default.
/// </summary>
public static class PluginManagerUtil
{
	public static string GetRemoteParameter(RemoteParamName name)
	{
		return PluginManager.GetRemoteParameter(name.ToString());
	}

	public static int GetRemoteParameterInt(string name, int defaultValue)
	{
		int value;
		return int.TryParse(PluginManager.GetRemoteParameter(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static int GetRemoteParameterInt(RemoteParamName name, int defaultValue)
	{
		return GetRemoteParameterInt(name.ToString(), defaultValue);
	}

	public static float GetRemoteParameterFloat(string name, float defaultValue)
	{
		float value;
		return float.TryParse(PluginManager.GetRemoteParameter(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static bool GetRemoteParamBool(RemoteParamName name)
	{
		return GetRemoteParamBool(name, false);
	}

	public static bool GetRemoteParamBool(RemoteParamName name, bool defaultValue)
	{
		string value = GetRemoteParameter(name).Trim().ToUpperInvariant();
		if (value == "TRUE" || value == "1")
		{
			return true;
		}
		if (value == "FALSE" || value == "0")
		{
			return false;
		}
		return defaultValue;
	}
}
