// Stand-in for the publisher's native more-games feed: no ad network is reached; it hands over the apps it is set to.
using UnityEngine;

/// <summary>
/// The promoted apps of the ad network's more-games feed (the apps' ids). None unless Apps is set, as a
/// device whose feed has loaded would answer.
/// </summary>
public static class PMMoreGamesBinding
{
	public static string[] Apps = new string[0];

	public static string[] GetApps()
	{
		Debug.Log("PMMoreGamesBinding: " + Apps.Length + " promoted apps");
		return Apps;
	}
}
