using BRANODEX.MoreGames;
using System.Collections.Generic;

/// <summary>
/// The more-games window: the menus' "moregames" window, whose AppIcon tiles show the promoted apps of the
/// more-games list (PMMGAppList). Keeps count of the tiles whose icons loaded; a tile whose icon failed is hidden.
/// </summary>
public class ValvitixMoreGamesWindowManager
{
	public const string WindowName = "moregames";

	static ValvitixMoreGamesWindowManager instance;

	public static ValvitixMoreGamesWindowManager Instance
	{
		get { return instance ?? (instance = new ValvitixMoreGamesWindowManager()); }
	}

	public int LoadedIconsCount { get; private set; }

	/// <summary>
	/// Opens the window with a tile per promoted app, as many as it holds; false when there is no list or no window.
	/// </summary>
	public bool ShowMoreGames()
	{
		List<PMMGAppInfo> apps = PMMGAppList.mgAppList;
		MenuWindow window = MenuManager.Instance != null ? MenuManager.Instance.GetMenu(WindowName) : null;
		if (apps == null || apps.Count == 0 || window == null)
		{
			return false;
		}
		MenuManager.Instance.OpenMenu(WindowName);
		AppIcon[] tiles = window.GetComponentsInChildren<AppIcon>(true);
		for (int i = 0; i < tiles.Length; i++)
		{
			tiles[i].gameObject.SetActive(i < apps.Count);
			if (i < apps.Count)
			{
				tiles[i].SetAndLoad(apps[i]);
			}
		}
		return true;
	}

	public void AppIconLoaded(AppIcon appIcon)
	{
		LoadedIconsCount++;
	}

	public void AppIconFailed(AppIcon appIcon)
	{
		if (appIcon != null)
		{
			appIcon.gameObject.SetActive(false);
		}
	}
}
