using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the plugin layer's images from Resources and answers through static events, which every
/// listener receives with the resource name.
/// </summary>
public static class PMNewResourceManager
{
	public static event System.Action<Object, string> ResourceLoadedEvent;
	public static event System.Action<string> FailToLoadResourceEvent;

	static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

	/// <summary>
	/// Loads a texture; with keepInCache the loaded object is kept for the next request.
	/// </summary>
	public static void LoadResource(string resourceName, bool keepInCache)
	{
		Object data;
		if (!cache.TryGetValue(resourceName, out data) || data == null)
		{
			data = string.IsNullOrEmpty(resourceName) ? null : Resources.Load(resourceName, typeof(Texture2D));
			if (data != null && keepInCache)
			{
				cache[resourceName] = data;
			}
		}
		if (data == null)
		{
			if (FailToLoadResourceEvent != null)
			{
				FailToLoadResourceEvent(resourceName);
			}
		}
		else if (ResourceLoadedEvent != null)
		{
			ResourceLoadedEvent(data, resourceName);
		}
	}
}
