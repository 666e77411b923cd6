using System;
using UnityEngine;

/// <summary>
/// The game's button: a touch surface that reports presses. A touch going down raises ButtonDown, a
/// touch released on the button raises ButtonUp (what commands act on), and a touch leaving it raises
/// ButtonCancel. With TweenAnimation, gameObjectAnimation plays forward on press and back on release.
/// </summary>
public class Button : TouchSurface
{
	public enum ButtonAnimationType
	{
		None,
		TweenAnimation
	}

	public ButtonAnimationType buttonAnimationType;
	public GameObjectAnimation gameObjectAnimation;

	public event Action<Button> ButtonUp;
	public event Action<Button> ButtonDown;
	public event Action<Button> ButtonCancel;

	private bool HasTween
	{
		get { return buttonAnimationType == ButtonAnimationType.TweenAnimation && gameObjectAnimation != null; }
	}

	public override void HandleColliderTouchDown(ObserverTouch touch)
	{
		if (HasTween)
		{
			gameObjectAnimation.Play();
		}
		OnButtonDown();
	}

	/// <summary>
	/// Also called with a null touch to press the button from code (MenuWindowTimer).
	/// </summary>
	public override void HandleColliderTouchUp(ObserverTouch touch)
	{
		if (HasTween)
		{
			gameObjectAnimation.PlayReverse();
		}
		OnButtonUp();
	}

	public override void HandleColliderTouchCancel(ObserverTouch touch)
	{
		if (HasTween)
		{
			gameObjectAnimation.PlayReverse();
		}
		OnButtonCancel();
	}

	protected virtual void OnButtonDown()
	{
		if (ButtonDown != null) ButtonDown(this);
	}

	protected virtual void OnButtonUp()
	{
		if (ButtonUp != null) ButtonUp(this);
	}

	protected virtual void OnButtonCancel()
	{
		if (ButtonCancel != null) ButtonCancel(this);
	}
}
