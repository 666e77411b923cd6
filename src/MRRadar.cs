using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The radar: a pointer (a copy of pointerPrefab, a child of this object at this object's height)
/// stands over each registered object. The radar camera looks down on the pointers from above the
/// player (MRCameraFollowAfterTarget). A pointer shows while its object is within range of the
/// radar camera on the ground plane, or always when the object asks for it.
/// </summary>
public class MRRadar : MonoBehaviour
{
	public static MRRadar Instance { get; private set; }

	public MRRadarPointer pointerPrefab;

	/// <summary>
	/// The radar camera; the range is measured from it.
	/// </summary>
	public Transform radarCamera;

	public float range = 100f;

	private Dictionary<MRObjectDetectedOnRadar, MRRadarPointer> pointers = new Dictionary<MRObjectDetectedOnRadar, MRRadarPointer>();

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void RegisterObject(MRObjectDetectedOnRadar detected)
	{
		if (!pointers.ContainsKey(detected))
		{
			pointers[detected] = MRMap.CreatePointer(pointerPrefab, transform, detected);
		}
	}

	public void UnregisterObject(MRObjectDetectedOnRadar detected)
	{
		MRRadarPointer pointer;
		if (pointers.TryGetValue(detected, out pointer))
		{
			pointers.Remove(detected);
			if (pointer != null)
			{
				Destroy(pointer.gameObject);
			}
		}
	}

	private void LateUpdate()
	{
		Vector3 centre = radarCamera != null ? radarCamera.position : transform.position;
		foreach (KeyValuePair<MRObjectDetectedOnRadar, MRRadarPointer> entry in pointers)
		{
			Vector3 offset = entry.Key.transform.position - centre;
			offset.y = 0f;
			bool shown = entry.Key.alwaysShowOnRadar || offset.magnitude <= range;
			if (entry.Value.gameObject.activeSelf != shown)
			{
				entry.Value.gameObject.SetActive(shown);
			}
		}
	}
}
