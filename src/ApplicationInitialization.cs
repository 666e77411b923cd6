using System;

/// <summary>
/// Tells the game's objects when the application's data (config, scores) is ready. The config manager marks it
/// initialized after its first load; Refresh is raised when that data is reloaded.
/// </summary>
public static class ApplicationInitialization
{
	public static event Action InitializedEvent;
	public static event Action Refresh;

	public static bool IsInitialized { get; private set; }

	public static void Initialize()
	{
		if (IsInitialized)
		{
			if (Refresh != null)
			{
				Refresh();
			}
			return;
		}
		IsInitialized = true;
		if (InitializedEvent != null)
		{
			InitializedEvent();
		}
	}
}
