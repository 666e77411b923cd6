using UnityEngine;

/// <summary>
/// Marks the helicopter in the scene; its cyclic and throttle/tail pads feed PlayerInput only
/// while one exists.
/// </summary>
public class HeliController : MonoBehaviour
{
	public static HeliController Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
