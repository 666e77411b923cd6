/*
 * Opens the consent settings through PluginManager.ChangeConsents on press.
 */
using ParkingGame;
using UnityEngine.UI;

public class RodoCommandButton : ButtonCommand
{
   protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);

        ShowRodoPanel();
	}

    private void ShowRodoPanel()
    {
        PluginManager.ChangeConsents();
    }
}
