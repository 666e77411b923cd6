/*
 * Tests for the menu UI and its widgets: menu navigation through MenuManager, buttons and touch
 * cancellation, switches and bars saved to PlayerPrefs, the slide list under arrows and drags,
 * tweens and easing equations. Some tests load the menu or game scene and tap named objects.
 * Others build one widget inside Host.Build and run a frame so it initializes, then drive it with
 * simulated touches, direct handler calls or timed runs. Results are read from component state,
 * active flags, local positions and PlayerPrefs.
 */
using ParkingGame.Gameplay;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	public class UITests : HostTest
	{
		/// <summary>Loads the start's menu scene (with its UI) and runs its first frame.</summary>
		static void LoadMenu()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(1);
		}

		/// <summary>
		/// Creates the object and component inside Host.Build and hands back the component captured
		/// by the closure.
		/// </summary>
		static T Make<T>(string name) where T : Component
		{
			T component = null;
			Host.Build(() => component = new GameObject(name).AddComponent<T>());
			return component;
		}

		[Fact]
		public void TapsOnButtonsOpenTheOptionsMenuAndGoBack()
		{
			LoadMenu();
			Assert.Equal("main", MenuManager.Instance.CurrentMenu.name);

			Tap("OptionsButton");
			Assert.Equal("options", MenuManager.Instance.CurrentMenu.name);
			// The options screen replaces the main menu, so the options button is no longer found
			// in the scene.
			Assert.True(GameObject.Find("OptionsButton") == null);

			Tap("BackButton");
			Assert.Equal("main", MenuManager.Instance.CurrentMenu.name);
			Assert.Equal(MenuWindow.MenuState.Closed, MenuManager.Instance.GetMenu("options").CurrentMenuState);
		}

		[Fact]
		public void ASwapKeepsWindowsInCycleAndGoingBackPastTheFirstMenuLeavesNone()
		{
			LoadMenu();
			var closes = new System.Collections.Generic.List<string>();
			// Each close records the menu's name with the window count at that moment, showing the
			// order and count as menus go.
			MenuManager.Instance.MenuClose += m => closes.Add(m.name + ":" + MenuManager.Instance.WindowsInCycle);
			MenuManager.Instance.OpenMenu("options", false);
			while (MenuManager.Instance.CurrentMenu != null)
			{
				MenuManager.Instance.GoBack(false);
			}
			// Worked order: opening options closes main with one window in cycle, going back
			// closes options with one, and the last back closes main with none. CurrentMenu is
			// then null, which ends the loop.
			Assert.Equal(new[] { "main:1", "options:1", "main:0" }, closes);
			Assert.Equal(0, MenuManager.Instance.WindowsInCycle);
			Assert.True(GameObject.Find("main") == null);
		}

		[Fact]
		public void ATouchEndingOffTheButtonCancelsThePress()
		{
			LoadMenu();
			Button button = GameObject.Find("OptionsButton").GetComponent<Button>();
			bool cancelled = false;
			button.ButtonCancel += b => cancelled = true;
			// The touch begins on the screen centre, where the options button sits, and ends near
			// the corner, off the button; that must cancel, not open options.
			Host.Touch(0, new Vector2(Screen.width / 2f, Screen.height / 2f), TouchPhase.Began);
			Host.Touch(0, new Vector2(10f, 10f), TouchPhase.Ended);
			Host.RunFrames(3);
			Assert.True(cancelled);
			Assert.Equal("main", MenuManager.Instance.CurrentMenu.name);
		}

		[Fact]
		public void TheGearboxSwitchTogglesAndKeepsItsStateAcrossLoads()
		{
			LoadMenu();
			Tap("OptionsButton");
			Assert.NotNull(GameObject.Find("GearboxOff"));

			Tap("GearboxSwitch");
			Assert.True(GameObject.Find("GearboxSwitch").GetComponent<SwitchButton>().State);
			Assert.NotNull(GameObject.Find("GearboxOn"));
			// The switch's state is saved as 1 for on and 0 for off under the ManualGearBox key,
			// and a fresh menu load reads it back.
			Assert.Equal(1, PlayerPrefs.GetInt(PrefNamesInt.ManualGearBox.ToString()));

			LoadMenu();
			Tap("OptionsButton");
			Assert.True(GameObject.Find("GearboxSwitch").GetComponent<SwitchButton>().State);
			Tap("GearboxSwitch");
			Assert.NotNull(GameObject.Find("GearboxOff"));
			Assert.Equal(0, PlayerPrefs.GetInt(PrefNamesInt.ManualGearBox.ToString()));
		}

		[Fact]
		public void AnEnablingStateControllStepsRoundItsStates()
		{
			GameObject[] states = new GameObject[3];
			EnablingStateControll controll = null;
			Host.Build(() =>
			{
				for (int i = 0; i < states.Length; i++) states[i] = new GameObject("state" + i);
				controll = new GameObject("controll").AddComponent<EnablingStateControll>();
				controll.states = states;
				// With three states and default 2, IncreaseState wraps 2 to 0. Two decreases then
				// go 0 to 2 to 1, with only the current state's object active.
				controll.statesCount = states.Length;
				controll.defaultState = 2;
			});
			Host.RunFrames(1);
			Assert.True(states[2].activeSelf && !states[0].activeSelf);

			controll.IncreaseState();
			Assert.Equal(0, controll.State);
			Assert.True(states[0].activeSelf && !states[2].activeSelf);
			controll.DecreaseState();
			controll.DecreaseState();
			Assert.Equal(1, controll.State);
			Assert.True(states[1].activeSelf);
		}

		[Fact]
		public void TheSlideListMovesBetweenItsElementsWithTheIndicatorArrows()
		{
			SlideList list = null;
			Button next = null, previous = null;
			Host.Build(() =>
			{
				GameObject listObject = new GameObject("list");
				listObject.AddComponent<BoxCollider>();
				list = listObject.AddComponent<SlideList>();
				list.content = new GameObject("content").transform;
				list.content.SetParent(listObject.transform, false);
				for (int i = 0; i < 3; i++) new GameObject("element" + i).AddComponent<ListElement>().transform.SetParent(list.content, false);
				ElementIndicator indicator = new GameObject("indicator").AddComponent<ElementIndicator>();
				indicator.slideList = list;
				indicator.buttonNext = next = new GameObject("next").AddComponent<Button>();
				indicator.buttonPrevius = previous = new GameObject("previous").AddComponent<Button>();
			});
			Host.RunFrames(1);
			Assert.Equal(3, list.elements.Count);
			// At the first element the previous arrow is hidden; after two steps the next arrow
			// hides at the last element.
			Assert.False(previous.gameObject.activeSelf);

			next.HandleColliderTouchUp(null);
			Host.RunSeconds(1f);
			Assert.Equal(1, list.CalculateCurrentElement());
			// One step moves the content left by exactly one element spacing.
			Assert.Equal(-list.elementSpacing, list.content.localPosition.x, 3);
			Assert.True(previous.gameObject.activeSelf);

			next.HandleColliderTouchUp(null);
			Host.RunSeconds(1f);
			Assert.Equal(2, list.CalculateCurrentElement());
			Assert.False(next.gameObject.activeSelf);
		}

		/// <summary>A slide list of three elements under an orthographic GUI camera with the drag observer, with or
		/// without an ExtendedObserverCollider that needs no precise tap.</summary>
		static SlideList DraggableSlideList(bool extendedCollider)
		{
			SlideList list = null;
			Host.Build(() =>
			{
				GameObject camera = new GameObject("GUI Camera");
				camera.transform.position = new Vector3(0f, 0f, -10f);
				Camera cam = camera.AddComponent<Camera>();
				cam.orthographic = true;
				// An orthographic size of 5 makes the screen height span 10 world units, which is
				// why the drag tests convert units to pixels as Screen.height / 10.
				cam.orthographicSize = 5f;
				camera.AddComponent<DragObserver>();
				GameObject listObject = new GameObject("list");
				listObject.AddComponent<BoxCollider>().size = new Vector3(10f, 2f, 0.1f);
				if (extendedCollider) listObject.AddComponent<ExtendedObserverCollider>().requirePreciseTap = false;
				list = listObject.AddComponent<SlideList>();
				list.content = new GameObject("content").transform;
				list.content.SetParent(listObject.transform, false);
				for (int i = 0; i < 3; i++) new GameObject("element" + i).AddComponent<ListElement>().transform.SetParent(list.content, false);
			});
			Host.RunFrames(1);
			return list;
		}

		[Fact]
		public void DraggingTheSlideListThroughTheDragObserverSettlesOnTheNearestElement()
		{
			SlideList list = DraggableSlideList(false);
			float pixelsPerUnit = Screen.height / 10f;
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Host.Touch(0, centre, TouchPhase.Began);
			// Worked numbers: the drag moves 2.4 units left. Right after release the content sits
			// at -2.4, then it settles on -2, element 1, since 2.4 is nearer 2 than 4.
			Host.Touch(0, centre - new Vector2(1.5f * pixelsPerUnit, 0f), TouchPhase.Moved);
			Host.Touch(0, centre - new Vector2(2.4f * pixelsPerUnit, 0f), TouchPhase.Moved);
			Host.Touch(0, centre - new Vector2(2.4f * pixelsPerUnit, 0f), TouchPhase.Ended);
			Host.RunFrames(4);
			Assert.Equal(-2.4f, list.content.localPosition.x, 2);
			Host.RunSeconds(1f);
			Assert.Equal(-2f, list.content.localPosition.x, 3);
			Assert.Equal(1, list.CalculateCurrentElement());
		}

		[Fact]
		public void WithoutThePreciseTapADraggedSlideListStillSettlesOnTheNearestElement()
		{
			SlideList list = DraggableSlideList(true);
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			// A single move to the end point is enough here because the extended collider does not
			// need a precise tap.
			Vector2 end = centre - new Vector2(2.4f * Screen.height / 10f, 0f);
			Host.Touch(0, centre, TouchPhase.Began);
			Host.Touch(0, end, TouchPhase.Moved);
			Host.Touch(0, end, TouchPhase.Ended);
			Host.RunSeconds(1f);
			Assert.Equal(-2f, list.content.localPosition.x, 3);
			Assert.Equal(1, list.CalculateCurrentElement());
		}

		[Fact]
		public void HoldingABarButtonStepsTheBarRepeatedly()
		{
			ElementsBar bar = null;
			Button increase = null;
			Host.Build(() =>
			{
				GameObject barObject = new GameObject("bar");
				bar = barObject.AddComponent<ElementsBar>();
				bar.elements = new GameObject[10];
				for (int i = 0; i < 10; i++) bar.elements[i] = new GameObject("segment" + i);
				increase = new GameObject("increase").AddComponent<Button>();
				// The first button in the slider's list is the one that increases the bar.
				barObject.AddComponent<ElementsBarSlider>().buttons = new[] { increase, new GameObject("decrease").AddComponent<Button>() };
			});
			Host.RunFrames(1);
			bar.ValueInt = 2;

			// Touch-down alone steps the bar from 2 to 3 within one frame; holding for 1.5 s
			// repeats the step to at least 5.
			increase.HandleColliderTouchDown(null);
			Host.RunFrames(1);
			Assert.Equal(3, bar.ValueInt);
			Host.RunSeconds(1.5f);
			increase.HandleColliderTouchUp(null);
			int held = bar.ValueInt;
			Assert.True(held >= 5, "held value " + held);
			// Value is the integer step over the 10 segments, and the value holds once the button
			// is released.
			Assert.Equal(held / 10f, bar.Value, 3);
			Host.RunSeconds(1f);
			Assert.Equal(held, bar.ValueInt);
		}

		[Fact]
		public void APlainTapOnABarButtonStepsTheBarOnce()
		{
			LoadMenu();
			Tap("OptionsButton");
			Host.RunFrames(20);
			ElementsBar bar = GameObject.Find("SensitivityBar").GetComponent<ElementsBar>();
			int before = bar.ValueInt;
			Tap("SensitivityUpButton");
			Host.RunFrames(20);
			Assert.Equal(before + 1, bar.ValueInt);
		}

		[Fact]
		public void TheGameOptionsSensitivityBarHandsTheSavedValueToTheCarAndItsTextShowsTheBar()
		{
			// A saved sensitivity of 1 for the car gives the vehicle
			// PlayerInput.minSteerSensitivity, and the options text shows "1".
			PlayerPrefs.SetFloat(PrefNames.SteeringSensitivity + "Car", 1f);
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			Assert.Equal(PlayerInput.minSteerSensitivity, GameManager.Instance.Vehicle.SteeringSensitivity, 3);
			Tap("OptionsButton");
			Host.RunFrames(20);
			Assert.Equal("1", GameObject.Find("SensitivitySliderText").GetComponent<UnityEngine.UI.Text>().text);
		}

		[Fact]
		public void ATweenMovesTheObjectOverItsTimeAndBack()
		{
			GameObjectAnimation animation = Make<GameObjectAnimation>("tween");
			animation.animationTime = 0.5f;
			// A linear move to x = 4 over 0.5 s puts x at about 2 after 0.25 s, hence the asserted
			// range of 1 to 3. It finishes at 4, and PlayReverse returns it to 0.
			animation.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Move, ease = Ease.Linear, positionTo = new Vector3(4f, 0f, 0f) } };
			bool finished = false;
			animation.AnimationFinished += a => finished = true;

			animation.Play();
			Host.RunSeconds(0.25f);
			Assert.True(animation.IsPlaying);
			float x = animation.transform.localPosition.x;
			Assert.InRange(x, 1f, 3f);
			Host.RunSeconds(0.5f);
			Assert.True(finished && !animation.IsPlaying);
			Assert.Equal(4f, animation.transform.localPosition.x, 3);

			animation.PlayReverse();
			Host.RunSeconds(1f);
			Assert.Equal(0f, animation.transform.localPosition.x, 3);
		}

		[Fact]
		public void EaseOutExpoStartsFastAndEndsOnTheTarget()
		{
			// Ease-out expo covers over 80% of the change by a quarter of the time and ends
			// exactly on the target; linear colour at half time is 0.5.
			Vector3 quarter = Equations.ChangeVector(0.25f, Vector3.zero, Vector3.one, 1f, Ease.EaseOutExpo);
			Assert.True(quarter.x > 0.8f);
			Assert.Equal(1f, Equations.ChangeVector(1f, Vector3.zero, Vector3.one, 1f, Ease.EaseOutExpo).x, 4);
			Assert.Equal(0.5f, Equations.ChangeColor(0.5f, Color.black, Color.white, 1f, Ease.Linear).r, 4);
		}
	}
}
