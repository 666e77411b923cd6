/*
 * On press, shows a one-button popup asking the player to log in to Twitter first.
 */
using PluginAgents;
using UnityEngine;
using UnityEngine.UI;

public class OpenTwitterCommand : ButtonCommand
{
    void Start()
    {
    }

    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);

        PluginManager.ShowPopup("Login required", "Login to your twitter account first.", new string[] { "OK" });

    }

    /// <summary>
    /// Lifts the block on all ads, then shows a banner if one can be shown.
    /// </summary>
    void RestoreAds()
    {
        AdManager.UnblockAllAds();

        AdManager.ShowProperBannerIfPossible();
    }
}
