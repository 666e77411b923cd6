using UnityEngine;

/// <summary>
/// The menu offering an item for currency; its object's name is the menu's name in MenuManager.
/// </summary>
public class CurrencyIAPMenu : MonoBehaviour
{
	public static CurrencyIAPMenu Instance { get; private set; }

	/// <summary>
	/// The item the menu offers while open.
	/// </summary>
	public IAP.IAPItemID ItemID { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Opens the menu for the item: its price labels show the item's price and its currency purchases buy it.
	/// </summary>
	public void OpenMenu(IAP.IAPItemID itemID)
	{
		ItemID = itemID;
		foreach (DisplayIAPCurrencyCost cost in GetComponentsInChildren<DisplayIAPCurrencyCost>(true))
		{
			cost.ItemID = itemID;
		}
		foreach (CurrencyIAPCondition condition in GetComponentsInChildren<CurrencyIAPCondition>(true))
		{
			condition.itemID = itemID;
		}
		MenuManager.Instance.OpenMenu(name);
	}
}
