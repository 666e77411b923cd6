/*
 * Button command that has the store use the configured game item when pressed.
 */
using IAP;
using UnityEngine;
using UnityEngine.UI;


public class UseGameItemCommand : ButtonCommand 
{
	public GameItemID itemID;
	 
	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		StoreManager.Instance.UseGameItem(itemID);
	}
}
