// Stand-in for the publisher's native web-tag (playable ad) binding: nothing is fetched; every load reports failure to the "PMWKTagsManager" object.
using UnityEngine;

public static class PMWKTagsBinding
{
	public static void LoadTag(string url, string type)
	{
		Debug.Log("PMWKTagsBinding: no web tag loaded (" + type + ")");
		GameObject receiver = GameObject.Find("PMWKTagsManager");
		if (receiver != null)
		{
			receiver.SendMessage("LoadFail", type, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void ShowTag(string type)
	{
		Debug.Log("PMWKTagsBinding: no web tag to show (" + type + ")");
	}
}
