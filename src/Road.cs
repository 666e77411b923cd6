/*
 * Lazily finds and caches a scene Road, searching again whenever the cache is null.
 */
using UnityEngine;

public class Road : StoringMonoBehaviour
{
    private static Road instance;

	public static Road Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(Road)) as Road;
			}

			return instance;
		}
	}
}
