/*
 * Opens url through the platform, with leading and trailing whitespace trimmed first.
 */
using UnityEngine;

public class OpenURLCommand : ButtonCommand
{
    public string url;

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		Application.OpenURL(url.Trim());
	}
}
