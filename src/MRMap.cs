using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map: like the radar, a pointer stands over each registered object, but every pointer is
/// shown whatever its distance.
/// </summary>
public class MRMap : MonoBehaviour
{
	public static MRMap Instance { get; private set; }

	public MRRadarPointer pointerPrefab;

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
			pointers[detected] = CreatePointer(pointerPrefab, transform, detected);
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

	/// <summary>
	/// A copy of prefab under parent, over the object at the parent's height, pointing at the
	/// object and showing only the renderer for its type (pointerRenderers is indexed by type).
	/// </summary>
	public static MRRadarPointer CreatePointer(MRRadarPointer prefab, Transform parent, MRObjectDetectedOnRadar detected)
	{
		MRRadarPointer pointer = Instantiate(prefab);
		pointer.gameObject.SetActive(true);
		pointer.name = prefab.name + " " + detected.name;
		pointer.transform.parent = parent;
		pointer.transform.position = new Vector3(detected.transform.position.x, parent.position.y, detected.transform.position.z);
		pointer.pointerType = detected.objectType;
		pointer.ObjectPointed = detected;
		if (pointer.pointerRenderers != null)
		{
			for (int i = 0; i < pointer.pointerRenderers.Length; i++)
			{
				if (pointer.pointerRenderers[i] != null)
				{
					pointer.pointerRenderers[i].enabled = i == (int)detected.objectType;
				}
			}
		}
		return pointer;
	}
}
