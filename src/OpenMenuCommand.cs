/*
 * Opens the menu named by menuName through MenuManager on press.
 */
using UnityEngine.UI;

public class OpenMenuCommand : ButtonCommand
{
    public string menuName;

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		MenuManager.Instance.OpenMenu(menuName, true);
	}
}
