/*
 * Button command that, after the base press handling, raises the store's currency count by
 * currencyCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddCurrencyCommand : ButtonCommand
{
	public int currencyCount = 1;

	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		IAP.StoreManager.Instance.SetCurrencyCount(IAP.StoreManager.Instance.CurrencyCount + currencyCount);
	}
}
