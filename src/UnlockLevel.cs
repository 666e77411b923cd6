using System.Collections;
using IAP;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using UnityEngine;

/// <summary>
/// The menu offering to unlock a locked level; remembers which level (its 1-based number) it was opened for and
/// whether that level loads once unlocked.
/// </summary>
public class UnlockLevel : MonoBehaviour
{
	public string menuName = "UnlockLevel";

	private static UnlockLevel instance;

	public static UnlockLevel Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<UnlockLevel>();
			}
			return instance;
		}
	}

	public int LevelNumber { get; private set; }

	public bool AutoLoadLevel { get; private set; }

	public void OpenMenu(int levelNumber)
	{
		OpenMenu(levelNumber, false);
	}

	public void OpenMenu(int levelNumber, bool autoLoadLevel)
	{
		LevelNumber = levelNumber;
		AutoLoadLevel = autoLoadLevel;
		// A purchase of all levels made from the menu unlocks them and, with autoLoadLevel, loads the level it was
		// opened for; attached once however often the menu opens.
		StoreManager.Instance.InAppPurchuaseSuccess -= HandleInAppPurchuaseSuccess;
		StoreManager.Instance.InAppPurchuaseSuccess += HandleInAppPurchuaseSuccess;
		MenuManager.Instance.OpenMenu(menuName, true);
	}

	private void HandleInAppPurchuaseSuccess(string itemID)
	{
		if (itemID != IAPItemID.iap_level_all.ToString()) return;
		StoreManager.Instance.InAppPurchuaseSuccess -= HandleInAppPurchuaseSuccess;
		LevelScoreDataManager.Instance.UnlockAllLevels();
		if (AutoLoadLevel)
		{
			StartCoroutine(WaitAndLoadLevel());
		}
	}

	/// <summary>
	/// Loads the level once the purchase's own handlers are done (the currency menu goes back a frame after it).
	/// </summary>
	private IEnumerator WaitAndLoadLevel()
	{
		yield return StartCoroutine(ParkingGame.Util.WaitForFrames(2));
		Settings.GameSettings.Instance.levelSettings.LevelName = "level" + LevelNumber;
		LevelLoader.LoadLevel(UnitySceneManager.GameSceneName);
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
		if (StoreManager.Instance != null)
		{
			StoreManager.Instance.InAppPurchuaseSuccess -= HandleInAppPurchuaseSuccess;
		}
	}
}
