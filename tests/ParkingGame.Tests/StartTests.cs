/*
 * Checks that the boot scene goes on to the menu, and that the menu's GUI buttons load the game
 * scene and back, raising LoadSceneFinished with the scene name.
 */
using ParkingGame.Gameplay;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	public class StartTests : HostTest
	{
		[Fact]
		public void TheFirstSceneLoadsTheMenu()
		{
			Start.Scenes.Register();
			Host.LoadScene(Start.Scenes.BootSceneName);
			Host.RunFrames(2);
			Assert.Equal("menu", UnitySceneManager.CurrentSceneName);
			Assert.True(GameObject.Find("level1") != null);
		}

		[Fact]
		public void TheMenuLoadsTheGameSceneThroughItsOnGuiButtonAndBack()
		{
			string finished = null;
			System.Action<string> onLoaded = n => finished = n;
			UnitySceneManager.LoadSceneFinished += onLoaded;
			try
			{
				Start.Scenes.Register();
				Host.LoadScene(UnitySceneManager.MenuSceneName);
				Host.RunFrames(1);
				// The menu's GUI draws a "LOAD game" button, clicked by its label.
				Assert.Contains("LOAD game", Host.GuiButtons);
				GameObject menuTools = GameObject.Find("Dev Tools");

				Host.ClickGui("LOAD game");
				Host.RunFrames(1);
				Assert.True(UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName));
				Assert.Equal("game", finished);
				// The menu's Dev Tools object is gone once the game scene loads.
				Assert.True(menuTools == null);

				Host.RunFrames(1);
				Host.ClickGui("LOAD menu");
				Host.RunFrames(1);
				Assert.Equal("menu", UnitySceneManager.CurrentSceneName);
			}
			finally { UnitySceneManager.LoadSceneFinished -= onLoaded; }
		}
	}
}
