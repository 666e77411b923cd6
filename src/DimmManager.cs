using UnityEngine;

public enum DimmLayer
{
	Everything
}

/// <summary>
/// Shows a dimming object over the screen while something changes behind it.
/// </summary>
public class DimmManager : MonoBehaviour
{
	public static DimmManager Instance { get; private set; }

	/// <summary>
	/// The object covering everything; shown while dimmed.
	/// </summary>
	public GameObject everythingDimm;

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

	/// <summary>
	/// Nothing is drawn, so animate changes nothing: the dimm shows at once.
	/// </summary>
	public void EnableDimm(bool animate, DimmLayer layer)
	{
		everythingDimm.SetActive(true);
	}

	public void DisableDimm(bool animate, DimmLayer layer)
	{
		everythingDimm.SetActive(false);
	}
}
