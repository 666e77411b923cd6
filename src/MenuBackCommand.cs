/*
 * Returns to the previous menu through MenuManager on press.
 */
using UnityEngine.UI;

public class MenuBackCommand : ButtonCommand
{
	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		MenuManager.Instance.GoBack();
	}
}
