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

	public void OpenMenu(IAP.IAPItemID itemID)
	{
		ItemID = itemID;
		MenuManager.Instance.OpenMenu(name);
	}
}
