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
		MenuManager.Instance.OpenMenu(menuName, true);
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
