/*
 * Polls the screen size every frame and, when width or height differs from the stored values,
 * stores the new size and raises ScreenSizeChanged, then ScreenSizeChangedForAnimation.
 */
using UnityEngine;

[AddComponentMenu("GameObject/Ui/ScreenChangeHandler")]
public class ScreenChangeHandler : MonoBehaviour {	
	private int	screenX;
	private int	screenY;

	public static System.Action ScreenSizeChanged;
	public static System.Action ScreenSizeChangedForAnimation;

	protected virtual void OnSizeChange()
	{
		if (ScreenSizeChanged != null)
			ScreenSizeChanged();
	}

	protected virtual void ScreenSizeChangeForAnimation()
	{
		if (ScreenSizeChangedForAnimation != null)
			ScreenSizeChangedForAnimation();
	}

	void Awake()
	{
		// Capturing the size in Awake means the starting resolution raises no event.
		screenX	= Screen.width;
		screenY	= Screen.height;
	}

	void Update()
	{
		if (screenX!= Screen.width || screenY != Screen.height)
		{
			screenX	= Screen.width;
			screenY	= Screen.height;
			OnSizeChange();
			ScreenSizeChangeForAnimation();
		}
	}
}
