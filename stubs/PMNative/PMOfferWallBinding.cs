// Stand-in for the offer-wall SDK, an ad service: no offer network is reached. The wall opens and is closed again; it
// has no offers and nothing is earned there unless EarnedPoints (the start's setting PARKING_OFFERWALL_POINTS) says how
// many points the player earns on it each time it opens.
using UnityEngine;

public static class PMOfferWallBinding
{
	/// <summary>The points the player earns on the wall each time it opens; 0: it has no offers.</summary>
	public static int EarnedPoints = 0;

	/// <summary>Points earned and not yet asked for.</summary>
	static int points;

	public static void Init(string appId)
	{
		Debug.Log("PMOfferWallBinding: init " + appId);
	}

	/// <summary>Opens the wall, where the player earns EarnedPoints, and closes it.</summary>
	public static void ShowOfferWall()
	{
		if (EarnedPoints > 0)
		{
			points += EarnedPoints;
			Debug.Log("PMOfferWallBinding: offer wall opened: " + EarnedPoints + " points earned");
		}
		else
		{
			Debug.Log("PMOfferWallBinding: offer wall opened: no offers");
		}
	}

	/// <summary>Points earned on the wall since they were last asked for.</summary>
	public static int GetPoints()
	{
		int earned = points;
		points = 0;
		return earned;
	}
}
