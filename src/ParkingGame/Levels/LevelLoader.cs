using UnityEngine;
using ParkingGame.UI;
using ParkingGame.GameConfiguration;
using ParkingGame.Gameplay;


namespace ParkingGame.Levels
{
    /// <summary>
    /// Provides utility functions for loading a level from a name.
    /// </summary>
    public class LevelLoader
    {
        /// <summary>
        /// Loads a level using the provided level name. If the level is not valid, the
        /// game menus will not have the 'Loading' menu class open.
        /// </summary>
        /// <param name="levelName">The name of the level.</param>
        public static void LoadLevel(string levelName)
        {
            // Menus are swapped before either path, so the Loading menu shows during both reuse
            // and full load.
            MenuManager.Instance.CloseMenu("BackgroundMenu", false);
            MenuManager.Instance.OpenMenu("Loading", false);
            // if on the current game scene, and the level is the same scene, there is no need to load unity again
            if (GameManager.Instance != null && UnitySceneManager.CurrentSceneEquals(UnitySceneManager.GameSceneName))
            {
                if (levelName == UnitySceneManager.GameSceneName)
                {
                    string pendingLevelSceneName;
                    // An empty pending name never matches, so an unknown scenery always falls
                    // through to a full scene load.
                    GameConfigDataManager.Instance.Config.TryGetSceneryName(Settings.GameSettings.Instance.levelSettings.GameMode, Settings.GameSettings.Instance.levelSettings.LevelName, out pendingLevelSceneName);
                    string loadedLevelSceneName;
                    GameConfigDataManager.Instance.Config.TryGetSceneryName(Settings.GameSettings.Instance.loadedLevelSettings.GameMode, Settings.GameSettings.Instance.loadedLevelSettings.LevelName, out loadedLevelSceneName);
                    // Same scenery for pending and loaded settings means the open scene is reused
                    // and only the level data reloads.
                    if (!string.IsNullOrEmpty(pendingLevelSceneName) && pendingLevelSceneName == loadedLevelSceneName)
                    {
                        // loading the same level as what is already loaded in
                        GameManager.Instance.LoadLevel();
                        // Pops every open menu, including the Loading menu opened above, since no
                        // scene load will close it.
                        while (MenuManager.Instance.CurrentMenu != null)
                        {
                            MenuManager.Instance.GoBack(false);
                        }
                        return;
                    }
                }
            }
            UnitySceneManager.LoadUnityScene(levelName);
        }
    }
}
