using UnityEngine;

/// <summary>
/// Receives the web-tag ad results of the native side (by message to this object) and passes them
/// on as events carrying the tag type.
/// </summary>
public class PMWKTagsManager : MonoBehaviour
{
	public event PMActionString PMWKTagsLoadSuccesEvent;
	public event PMActionString PMWKTagsLoadFailEvent;
	public event PMActionString PMWKTagsDisplayDidSucceedEvent;

	void LoadSuccess(string type)
	{
		if (PMWKTagsLoadSuccesEvent != null)
		{
			PMWKTagsLoadSuccesEvent(type);
		}
	}

	void LoadFail(string type)
	{
		if (PMWKTagsLoadFailEvent != null)
		{
			PMWKTagsLoadFailEvent(type);
		}
	}

	void DisplaySuccess(string type)
	{
		if (PMWKTagsDisplayDidSucceedEvent != null)
		{
			PMWKTagsDisplayDidSucceedEvent(type);
		}
	}
}
