/*
 * Button command that asks the store to open an offer wall, passing the chosen variant's enum name
 * as a string.
 */
using IAP;
using UnityEngine;
using UnityEngine.UI;


public class OpenOfferWall : ButtonCommand 
{
    public enum OfferWallVariant {
        DEFAULT_WALL
    }

	public OfferWallVariant offerWallVariant;

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

        StoreManager.Instance.OpenOfferWall(offerWallVariant.ToString ());
	}
}
