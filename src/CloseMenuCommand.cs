/*
 * Closes the menu named by menuName on press, but not while it is animating or already closed.
 */
using UnityEngine.UI;

public class CloseMenuCommand : ButtonCommand
{
    public string menuName;

    private MenuWindow menu;

    /// <summary>
    /// Looks the menu up by name on first use and caches it; a failed lookup stays null, so it is
    /// tried again on the next access.
    /// </summary>
    private MenuWindow Menu
    {
        get
        {
            if (menu == null)
            {
                menu = MenuManager.Instance.GetMenu(menuName);
            }

            return  menu;
        }
    }

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

        if (Menu != null && !Menu.IsAnimating && Menu.CurrentMenuState != MenuWindow.MenuState.Closed)
		{
			MenuManager.Instance.CloseMenu(menuName);
		}
	}
}
