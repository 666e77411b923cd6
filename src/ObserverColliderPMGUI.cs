using UnityEngine;

/// <summary>
/// A touch on a plugin-layer GUI element.
/// </summary>
public class ObserverTouchPMGUI
{
	public int fingerId;
	public Vector3 position;
}

/// <summary>
/// Touch target of a plugin-layer GUI element: the touch source calls the On… handlers, which raise
/// the matching events.
/// </summary>
public class ObserverColliderPMGUI : MonoBehaviour
{
	public event System.Action<ObserverTouchPMGUI> TouchDown;
	public event System.Action<ObserverTouchPMGUI> TouchUp;
	public event System.Action<ObserverTouchPMGUI> TouchCancel;

	public virtual void OnTouchDown(ObserverTouchPMGUI touch)
	{
		if (TouchDown != null) TouchDown(touch);
	}

	public virtual void OnTouchUp(ObserverTouchPMGUI touch)
	{
		if (TouchUp != null) TouchUp(touch);
	}

	public virtual void OnTouchCancel(ObserverTouchPMGUI touch)
	{
		if (TouchCancel != null) TouchCancel(touch);
	}
}

/// <summary>
/// The same touch target, kept as a separate kind for elements that are looked up by it.
/// </summary>
public class ExtendedObserverColliderPMGUI : ObserverColliderPMGUI
{
}

/// <summary>
/// An interactive ad icon placed in a scene: its number among the scene's icons and the scale it
/// grows to.
/// </summary>
public class GameObjectAnimationPMGUI : MonoBehaviour
{
	public int sceneIconId = -1;
	public Vector3 scaleTo = Vector3.one;

	public Vector3 GetScaleTo()
	{
		return scaleTo;
	}
}

/// <summary>
/// An interactive ad icon: whether it takes touches, and what a click does (opens the promoted
/// app's store page).
/// </summary>
public class PMInteractiveIcon
{
	public bool TouchesOn = true;
	public string appId = string.Empty;

	public void Clicked()
	{
		PluginManager.LogEvent("InteractiveIcon Clicked", new System.Collections.Generic.Dictionary<string, string> { { "appId", appId } });
		if (PMAdTracker.instance != null)
		{
			PMAdTracker.instance.TrackClick("II", PMAdType.interactive_icon, appId, "scene", string.Empty);
		}
		PluginManager.DisplayAppInStore(appId, "interactive_icon", PluginManager.GetLocalParameter("appId"));
	}
}
