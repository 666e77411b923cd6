using UnityEngine;

/// <summary>
/// Offer-wall provider over the offer-wall SDK (PMOfferWallBinding): it shows the wall, which reports its display
/// and its end, and passes on the points the SDK says were earned there.
/// </summary>
public class PMOfferWallProvider : MonoBehaviour, IProvider, IOfferWallProvider
{
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction EndOfOfferWallEvent;
	public event AdAction OfferwallDisplayEvent;
	public event AdAction FailWhileOfferWallEvent;
	public event AdActionInt EarnOfferWallRewardEvent;
	public event AdAction<int, string> GetOfferWallPointsEvent;
	public event AdAction FailToGetOfferWallPointsEvent;

	bool isProviderEnable = true;

	public bool IsProviderEnable
	{
		get { return isProviderEnable; }
		set { isProviderEnable = value; }
	}

	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
		{
			transform.parent = parent;
		}
		PMOfferWallBinding.Init(ids.Length > 0 ? ids[0] : string.Empty);
	}

	public void ShowOfferWall()
	{
		PMOfferWallBinding.ShowOfferWall();
		if (OfferwallDisplayEvent != null)
		{
			OfferwallDisplayEvent();
		}
		if (EndOfOfferWallEvent != null)
		{
			EndOfOfferWallEvent();
		}
	}

	public void GetOfferWallPoints()
	{
		if (GetOfferWallPointsEvent != null)
		{
			GetOfferWallPointsEvent(PMOfferWallBinding.GetPoints(), "OW");
		}
	}
}
