using System;
using UnityEngine;

/// <summary>
/// Gives the scene's GUI camera to the objects placed on screen; CameraLoaded tells them when it is set.
/// </summary>
public class PlacementManager : MonoBehaviour
{
	public Camera cam;

	public event Action CameraLoaded;

	private static PlacementManager instance;

	public static PlacementManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<PlacementManager>();
			}
			return instance;
		}
	}

	public Camera Cam
	{
		get { return cam; }
		set
		{
			cam = value;
			if (CameraLoaded != null)
			{
				CameraLoaded();
			}
		}
	}
}
