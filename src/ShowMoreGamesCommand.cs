/*
 * Asks AdManager to show its more-games view on press.
 */
using UnityEngine.UI;

public class ShowMoreGamesCommand : ButtonCommand
{
    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);
        AdManager.ShowMoreGames();
    }
}
