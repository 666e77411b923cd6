// Stand-in for the offer-wall SDK, an ad service: no offer network is reached. The wall opens with no offers and is
// closed again; nothing is ever earned.
using UnityEngine;

public static class PMOfferWallBinding
{
	public static void Init(string appId)
	{
		Debug.Log("PMOfferWallBinding: init " + appId);
	}

	/// <summary>Opens the wall; it has no offers, and is closed at once.</summary>
	public static void ShowOfferWall()
	{
		Debug.Log("PMOfferWallBinding: offer wall opened: no offers");
	}

	/// <summary>Points earned on the wall: none.</summary>
	public static int GetPoints()
	{
		return 0;
	}
}
