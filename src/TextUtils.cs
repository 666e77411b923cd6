using System.Globalization;

/// <summary>
/// Formats numbers for the game's labels.
/// </summary>
public static class TextUtils
{
	/// <summary>
	/// Seconds as minutes, seconds and hundredths: 75.5 gives "1:15.50".
	/// </summary>
	public static string TimeFormater(float time)
	{
		int hundredths = (int)System.Math.Round(time * 100f);
		return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}

	/// <summary>
	/// A whole number with thousands separated: 12500 gives "12 500".
	/// </summary>
	public static string IntFormater(int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture).Replace(',', ' ');
	}
}
