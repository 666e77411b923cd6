/*
 * Runs only the base button handling on press and adds nothing of its own.
 */
using PluginAgents;
using UnityEngine.UI;

public class OpenFacebookCommand : ButtonCommand
{
    void Start()
    {
    }

    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);
    }
}
