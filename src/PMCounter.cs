using BRANODEX.Params;
using UnityEngine;

/// <summary>
/// Base of the on-screen counters that the remote config switches on: a subclass reads its
/// parameters in UpdateParameters (when the plugin manager is ready and after each new config),
/// calls Show or Hide, and keeps displayString up to date; OnGUI draws it at the remote position.
/// </summary>
public abstract class PMCounter : MonoBehaviour
{
	const float LineHeight = 20f;
	const float Width = 160f;

	protected int displayLinesCount = 1;
	protected string displayString = string.Empty;

	bool visible;
	string position = PMParamValues.PM_COUNTER_POS.TOP_LEFT;

	public PMCounter()
	{
	}

	protected virtual void Start()
	{
		PlatformPluginManager.ConfigurationWasChangedEvent += UpdateParameters;
		if (PluginManager.IsPluginManagerReady)
		{
			UpdateParameters();
		}
		else
		{
			PluginManager.PluginManagerIsReadyEvent += HandlePluginManagerReady;
		}
	}

	protected virtual void OnDestroy()
	{
		PlatformPluginManager.ConfigurationWasChangedEvent -= UpdateParameters;
		PluginManager.PluginManagerIsReadyEvent -= HandlePluginManagerReady;
	}

	void HandlePluginManagerReady()
	{
		PluginManager.PluginManagerIsReadyEvent -= HandlePluginManagerReady;
		UpdateParameters();
	}

	protected virtual void Show()
	{
		visible = true;
	}

	public void Hide()
	{
		visible = false;
	}

	public virtual void Reset()
	{
		displayString = string.Empty;
	}

	protected virtual void UpdateParameters()
	{
	}

	/// <summary>
	/// Reads the position code (PMParamValues.PM_COUNTER_POS) from the remote parameter; a missing
	/// value keeps the top left corner.
	/// </summary>
	protected void GetDisplayPosition(string paramName)
	{
		string value = PluginManager.GetRemoteParameter(paramName).ToUpperInvariant();
		if (value != string.Empty)
		{
			position = value;
		}
	}

	void OnGUI()
	{
		if (!visible)
		{
			return;
		}
		float height = LineHeight * Mathf.Max(1, displayLinesCount);
		float x = position.EndsWith("CENTER") ? (Screen.width - Width) / 2f : position.EndsWith("RIGHT") ? Screen.width - Width : 0f;
		float y = position.StartsWith("M") ? (Screen.height - height) / 2f : position.StartsWith("B") ? Screen.height - height : 0f;
		GUI.Label(new Rect(x, y, Width, height), displayString);
	}
}
