/*
 * Provides a hidden developer console in the menu scene. While the Shop menu is showing, the
 * console opens after a sequence of taps on corner areas of the screen. It then draws three
 * buttons. Clear wipes stored data and quits. PM 1 and PM 2 reload the plugin config, the second
 * from a test URL. Init must run before touches are processed, because it builds the corner areas
 * and applies the remote switch that can disable the whole tool.
 */
using System.IO;

using PluginAgents;

using UnityEngine;
using ParkingGame.Gameplay;

public class DevGUITools : MonoBehaviourSingleton<DevGUITools>
{   
    private readonly string testConfigNameAppendix = "_Test";

    private readonly string localParameterUrlKey = "xmlUrl";

    private readonly string[] promptButtonsPM = new string[] { "PM 1", "PM 2" };

    private readonly string[] promptButtons = new string[] { "Clear" };

    private readonly string allowedMenuName = "Shop";
     
    /// <summary>
    /// True only while the loaded scene is the menu scene; updated on every scene load.
    /// </summary>
    private bool isCorrectScene;
    private bool disableDevConfig;

    private bool isConsoleOpen;

    /// <summary>
    /// Counts how many corner areas in the sequence have been tapped in a row, and so is the index
    /// of the area expected next.
    /// </summary>
    private int lastTouchID;

    private readonly GUILayoutOption[] buttonOptions = new GUILayoutOption[] { GUILayout.Width(Screen.width / 8f), GUILayout.Height(Screen.height / 8f) };

    private Rect[] screenRects;

    private void Awake()
    {
        // Sets the flag for the scene already loaded when Awake runs, not only after the next
        // load.
        HandleLoadSceneFinished(UnitySceneManager.CurrentSceneName);
        UnitySceneManager.LoadSceneFinished += HandleLoadSceneFinished;
    }

    private void OnDestroy()
    {
        UnitySceneManager.LoadSceneFinished -= HandleLoadSceneFinished;
    }

    private void HandleLoadSceneFinished(string obj)
    {
        isCorrectScene = (obj == UnitySceneManager.MenuSceneName);
    }

    private void Update()
    {
        if (!disableDevConfig && isCorrectScene && MenuManager.Instance != null && MenuManager.Instance.CurrentMenu != null)
        {
            if (MenuManager.Instance.CurrentMenu.name == allowedMenuName)
            {
                // Only the first touch is checked, and only when it ends, so each tap advances the
                // sequence at most once.
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
                {
                    ProcessTouch(Input.touches[0].position);
                }
            }
        }
    }

    private void OnGUI()
    {
        if (isConsoleOpen)
        {
            for (int i = 0; i < promptButtons.Length; i++)            
            {
                ButtonView(i, promptButtons, ButtonAction);
            }
            for (int i = 0; i < promptButtonsPM.Length; i++)            
            {
                ButtonView(i, promptButtonsPM, PMButtonAction);
            }
        }
    }
         
    private void ButtonView(int button, string[] buttons, System.Action<int> buttonAction)
    {
        if (GUILayout.Button(buttons[button], buttonOptions))
        {
            buttonAction(button);
            // Any button press closes the console, whichever action it ran.
            isConsoleOpen = false;
        }
    }

    public void Init()
    {
        // When the remote flag is set, the component is disabled, so Update and OnGUI stop and the
        // gesture can't open the console.
        disableDevConfig = PluginManagerUtil.GetRemoteParamBool(RemoteParamName.DISABLE_CONFIG_GESTURE);
        if (disableDevConfig)
        {
            this.enabled = false;
        }
        else
        {
            this.enabled = true;
        }

        var width = Screen.width / 4f;
        // The height also uses Screen.width, so each area is a square a quarter of the screen
        // width wide; on 1080x1920 that is 270x270 pixels.
        var height = Screen.width / 4f;

        // Touch positions have their origin at the bottom-left, so the order is bottom-left,
        // bottom-right, top-right, top-left, then bottom-right again.
        screenRects = new Rect[]{
            new Rect(0, 0, width, height),
            new Rect(Screen.width - width, 0, width, height),
            new Rect(Screen.width - width, Screen.height - height, width, height),
            new Rect(0, Screen.height - height, width, height),
            new Rect(Screen.width - width, 0, width, height),
        };
    }

    private void ProcessTouch(Vector2 touchPosition)
    {
        // A tap inside the expected area advances the count, and the fifth area opens the console
        // and resets it. Any other tap resets the count without counting itself. For example, with
        // two areas matched, a tap at bottom-left sets the count to 0, not 1.
        if (lastTouchID < screenRects.Length && screenRects[lastTouchID].Contains(touchPosition))
        {
            if (lastTouchID == screenRects.Length - 1)
            {
                OpenDevPrompt();
                lastTouchID = 0;
            }
            else
            {
                lastTouchID++;
            }
            return;
        }

        if (lastTouchID != 0)
        {
            lastTouchID = 0;
        }
    }

    private void OpenDevPrompt()
    {
        Debug.Log("OPEN CONSOLE");
        isConsoleOpen = true;
    }

    private void ButtonAction(int value)
    {
        if (value == 0)
        {
            Debug.Log("DEV CMD CLEARING");

            RemotePrefsAgent.DeleteAll();
            if (Directory.Exists(Application.persistentDataPath))
            {
                // Only subdirectories are deleted; files directly in persistentDataPath remain.
                string[] directories = Directory.GetDirectories(Application.persistentDataPath);
                for (int i = 0; i < directories.Length; i++)
                {
                    Directory.Delete(directories[i], true);
                }
            }

            // Application.Quit has no effect in the editor, so there the clear runs and the app
            // keeps running.
            Application.Quit();
        }
    }

    private void PMButtonAction(int value)
    {
        if (value == 0)
        {
            Debug.Log("DEV CMD REFRESHING CONFIG");

            PluginManager.RefreshConfig();
        }
        else if (value == 1)
        {
            Debug.Log("DEV CMD REFRESHING TEST CONFIG: " + testConfigNameAppendix);

            // The local parameter stored under xmlUrl gets "_Test" appended; a value "X" becomes
            // "X_Test".
            PluginManager.RefreshConfig(PluginManager.GetLocalParameter(localParameterUrlKey) + testConfigNameAppendix);
        }
    }
}
