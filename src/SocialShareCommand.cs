/*
 * Opens the share panel at the button's world position after the base press handling.
 */
using UnityEngine;
using PluginAgents;
using UnityEngine.UI;

public class SocialShareCommand : ButtonCommand
{
	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		SocialAgent.OpenSharePanel( button.transform.position );
	}
}
