using System;
using UnityEngine;

/// <summary>
/// A menu screen that MenuManager opens and closes by its object's name. Opening activates the object
/// and plays openAnimation forward; closing plays it back and deactivates the object at the end.
/// Without an animation (or when not animated) the change is immediate.
/// </summary>
public class MenuWindow : MonoBehaviour
{
	public enum MenuState
	{
		Open,
		Closed
	}

	/// <summary>The menu MenuManager opens first.</summary>
	public bool isDefault;
	public GameObjectAnimation openAnimation;

	private MenuState currentMenuState = MenuState.Closed;

	/// <summary>Raised when an opening has finished.</summary>
	public event Action<MenuWindow> Opened;

	public MenuState CurrentMenuState
	{
		get { return currentMenuState; }
	}

	public bool IsAnimating
	{
		get { return openAnimation != null && openAnimation.IsPlaying; }
	}

	public void Open(bool animate)
	{
		currentMenuState = MenuState.Open;
		gameObject.SetActive(true);
		if (openAnimation != null)
		{
			openAnimation.AnimationFinished -= HandleCloseFinished;
			if (animate)
			{
				openAnimation.AnimationFinished += HandleOpenFinished;
				openAnimation.Play();
				return;
			}
			openAnimation.SetLastFrame();
		}
		OnOpened();
	}

	public void Close(bool animate)
	{
		currentMenuState = MenuState.Closed;
		if (openAnimation != null)
		{
			openAnimation.AnimationFinished -= HandleOpenFinished;
			if (animate && gameObject.activeInHierarchy)
			{
				openAnimation.AnimationFinished += HandleCloseFinished;
				openAnimation.PlayReverse();
				return;
			}
			openAnimation.Rewind();
		}
		gameObject.SetActive(false);
	}

	private void HandleOpenFinished(GameObjectAnimation animation)
	{
		animation.AnimationFinished -= HandleOpenFinished;
		OnOpened();
	}

	private void HandleCloseFinished(GameObjectAnimation animation)
	{
		animation.AnimationFinished -= HandleCloseFinished;
		gameObject.SetActive(false);
	}

	private void OnOpened()
	{
		if (Opened != null) Opened(this);
	}
}
