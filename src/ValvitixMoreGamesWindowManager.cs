using BRANODEX.MoreGames;

/// <summary>
/// Keeps count of the more-games tiles whose icons loaded; a tile whose icon failed is hidden.
/// </summary>
public class ValvitixMoreGamesWindowManager
{
	static ValvitixMoreGamesWindowManager instance;

	public static ValvitixMoreGamesWindowManager Instance
	{
		get { return instance ?? (instance = new ValvitixMoreGamesWindowManager()); }
	}

	public int LoadedIconsCount { get; private set; }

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
