/*
 * Button command that has the store use one unit of the configured consumable IAP item.
 */
using IAP;
using UnityEngine;
using UnityEngine.UI;


public class UseConsumableIAPCommand : ButtonCommand
{
	public IAPItemID itemID;

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		StoreManager.Instance.UseConsumableItem(itemID);
	}
}
