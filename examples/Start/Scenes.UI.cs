using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The menu's UI: a GUI camera whose DragObserver turns taps into button presses, and a MenuManager
		/// with two menus. "main" (the default) has a title and an OptionsButton that opens "options";
		/// "options" has a title, a BackButton that goes back and a GearboxSwitch whose state is kept in
		/// the ManualGearBox pref and shown by its ON / OFF text.
		/// </summary>
		static void MenuUI(Transform root)
		{
			GameObject guiCamera = Make("GUI Camera", root, new Vector3(0f, 0f, -10f));
			UnityEngine.Camera cam = guiCamera.AddComponent<UnityEngine.Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 5f;
			guiCamera.AddComponent<DragObserver>().Cam = cam;

			GameObject menus = Make("Menus", root);
			MenuStoreWindows(menus.transform);
			menus.AddComponent<MenuManager>();

			GameObject main = MenuUIWindow(menus.transform, "main", "Main menu");
			main.GetComponent<MenuWindow>().isDefault = true;
			MenuUIButton<Button>(main.transform, "OptionsButton", new Vector3(0f, 0f, 0f)).AddComponent<OpenMenuCommand>().menuName = "options";

			GameObject options = MenuUIWindow(menus.transform, "options", "Options");
			MenuUIButton<Button>(options.transform, "BackButton", new Vector3(-4f, -3f, 0f)).AddComponent<MenuBackCommand>();
			GearboxSwitch(MenuUIButton<SwitchButton>(options.transform, "GearboxSwitch", new Vector3(0f, 0f, 0f)));
			MenuPluginsWindows(menus.transform);
			MenuWindows(menus.transform, options);
		}

		/// <summary>The switch button's two states, saved in the ManualGearBox pref.</summary>
		static void GearboxSwitch(GameObject gearbox)
		{
			SwitchButton gearboxSwitch = gearbox.GetComponent<SwitchButton>();
			gearboxSwitch.stateOn = Make("GearboxOn", gearbox.transform);
			gearboxSwitch.stateOn.AddComponent<exSpriteFont>().text = "Manual gearbox: ON";
			gearboxSwitch.stateOff = Make("GearboxOff", gearbox.transform);
			gearboxSwitch.stateOff.AddComponent<exSpriteFont>().text = "Manual gearbox: OFF";
			gearbox.AddComponent<PrefSwitchButtonCommand>().pref = PrefNamesInt.ManualGearBox;
		}

		/// <summary>A menu window with a title label (titleY above its middle).</summary>
		static GameObject MenuUIWindow(Transform menus, string name, string title, float titleY = 3.5f)
		{
			GameObject window = Make(name, menus);
			window.AddComponent<MenuWindow>();
			GameObject titleObject = Make(name + " title", window.transform, new Vector3(0f, titleY, 0f));
			titleObject.AddComponent<exSpriteFont>();
			titleObject.AddComponent<Label>().Text = title;
			return window;
		}

		/// <summary>A tappable button: a flat box collider, the collider observer and the button.</summary>
		static GameObject MenuUIButton<T>(Transform parent, string name, Vector3 position) where T : Button
		{
			GameObject button = Make(name, parent, position);
			button.AddComponent<BoxCollider>().size = new Vector3(3f, 1f, 0.1f);
			button.AddComponent<ExtendedObserverCollider>();
			button.AddComponent<T>();
			return button;
		}
	}
}
