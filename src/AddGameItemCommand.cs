/*
 * Button command that gives itemCount of itemID through the store when pressed. Once application
 * initialization has finished, itemCount is replaced by a remote parameter. That read happens at
 * once in Awake if initialization is done, or else when the initialization event fires.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AddGameItemCommand : ButtonCommand
{
	public IAP.GameItemID itemID;
	public int itemCount = 1;

	protected override void Awake ()
	{
		base.Awake ();

		if(ApplicationInitialization.IsInitialized) {

			CheckRemoteCount();
		}
		else {
			ApplicationInitialization.InitializedEvent += HandleInit;
		}
	}

	protected override void OnDestroy() {
		ApplicationInitialization.InitializedEvent -= HandleInit;
	}

	void HandleInit ()
	{
		// Unsubscribe first so the remote count is read only once, even if the event fires again.
		ApplicationInitialization.InitializedEvent -= HandleInit;
		CheckRemoteCount();
	}

	void CheckRemoteCount ()
	{
		// The parameter key is the enum's name followed by the upper-cased item ID.
		itemCount = PluginManagerUtil.GetRemoteParameterInt( RemoteParamName.VIDEO_AD_ITEM_COUNT_.ToString() + itemID.ToString().ToUpper(), 1);
	}

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		IAP.StoreManager.Instance.AddGameItems(itemID, itemCount);
	}
}
