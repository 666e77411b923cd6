/*
 * Records in PlayerPrefs that the app was rated, then opens the review page for the appId local
 * parameter.
 */
using UnityEngine.UI;
using PluginAgents;
using UnityEngine;

public class OpenAppStorePageCommand : ButtonCommand
{
	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		Debug.Log("OpenAppStorePageCommand");

		PlayerPrefs.SetInt(PrefNamesInt.WasAppRated.ToString(), 1);

		PluginManager.DisplayAppReviewPage(PluginManager.GetLocalParameter("appId"));
	}
}
