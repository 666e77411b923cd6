using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the MenuWindows below it by name, one current menu at a time. Opening a menu over
/// the current one remembers the current one, and GoBack returns to it; going back from the first
/// menu leaves no menu open. The isDefault menu is opened at Start.
/// MenuOpen is raised as a menu starts opening (CurrentMenu is already that menu), MenuOpened when it
/// has opened and MenuClose as a menu starts closing. While one menu replaces another,
/// WindowsInCycle is above zero, so handlers can tell a swap from the last menu closing.
/// </summary>
public class MenuManager : MonoBehaviour
{
	private static MenuManager instance;

	public static MenuManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<MenuManager>();
			}
			return instance;
		}
	}

	public MenuWindow[] menus;

	private List<MenuWindow> history = new List<MenuWindow>();
	private int windowsInCycle;

	public event Action<MenuWindow> MenuOpen;
	public event Action<MenuWindow> MenuOpened;
	public event Action<MenuWindow> MenuClose;

	public MenuWindow CurrentMenu { get; private set; }

	public int WindowsInCycle
	{
		get { return windowsInCycle; }
	}

	void Awake()
	{
		instance = this;
		if (menus == null || menus.Length == 0)
		{
			menus = GetComponentsInChildren<MenuWindow>(true);
		}
		foreach (MenuWindow menu in menus)
		{
			menu.Opened += HandleMenuOpened;
		}
	}

	/// <summary>
	/// The windows close here rather than in Awake, so the behaviours on windows built before the manager have
	/// started (and subscribed) before their window first opens.
	/// </summary>
	void Start()
	{
		foreach (MenuWindow menu in menus)
		{
			if (menu != CurrentMenu)
			{
				menu.gameObject.SetActive(false);
			}
		}
		foreach (MenuWindow menu in menus)
		{
			if (menu.isDefault && CurrentMenu == null)
			{
				OpenMenu(menu.name, false);
				break;
			}
		}
	}

	public MenuWindow GetMenu(string menuName)
	{
		foreach (MenuWindow menu in menus)
		{
			if (menu != null && menu.name == menuName)
			{
				return menu;
			}
		}
		return null;
	}

	public void OpenMenu(string menuName)
	{
		OpenMenu(menuName, true);
	}

	public void OpenMenu(string menuName, bool animate)
	{
		MenuWindow menu = GetMenu(menuName);
		if (menu == null)
		{
			Debug.LogWarning("MenuManager: no menu named " + menuName);
			return;
		}
		if (menu == CurrentMenu)
		{
			return;
		}
		history.Remove(menu);
		MenuWindow previous = CurrentMenu;
		if (previous != null)
		{
			windowsInCycle++;
			history.Add(previous);
			CloseWindow(previous, animate);
		}
		CurrentMenu = menu;
		OpenWindow(menu, animate);
		if (previous != null)
		{
			windowsInCycle--;
		}
	}

	public void CloseMenu(string menuName)
	{
		CloseMenu(menuName, true);
	}

	/// <summary>Closing the current menu goes back; another open menu is closed and forgotten.</summary>
	public void CloseMenu(string menuName, bool animate)
	{
		MenuWindow menu = GetMenu(menuName);
		if (menu == null)
		{
			return;
		}
		if (menu == CurrentMenu)
		{
			GoBack(animate);
			return;
		}
		history.Remove(menu);
		if (menu.CurrentMenuState == MenuWindow.MenuState.Open)
		{
			CloseWindow(menu, animate);
		}
	}

	public void GoBack()
	{
		GoBack(true);
	}

	public void GoBack(bool animate)
	{
		MenuWindow closing = CurrentMenu;
		if (closing == null)
		{
			return;
		}
		MenuWindow previous = null;
		if (history.Count > 0)
		{
			previous = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);
			windowsInCycle++;
		}
		CloseWindow(closing, animate);
		CurrentMenu = previous;
		if (previous != null)
		{
			OpenWindow(previous, animate);
			windowsInCycle--;
		}
	}

	private void OpenWindow(MenuWindow menu, bool animate)
	{
		if (MenuOpen != null) MenuOpen(menu);
		menu.Open(animate);
	}

	private void CloseWindow(MenuWindow menu, bool animate)
	{
		if (MenuClose != null) MenuClose(menu);
		menu.Close(animate);
	}

	private void HandleMenuOpened(MenuWindow menu)
	{
		if (MenuOpened != null) MenuOpened(menu);
	}
}
