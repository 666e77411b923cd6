/*
 * Provides a hidden on-screen developer console that opens after a fixed sequence of taps on
 * screen regions, and only when a remote parameter switches the gesture on. StartDebug creates or
 * finds the single persistent instance and runs Init, which reads that parameter, builds the tap
 * regions and subscribes to PluginManager's config-refresh events. Update feeds each finished
 * first touch to ProcessTouch, which steps through the regions in order and sets the flag that
 * OnGUI checks. OnGUI then draws buttons whose indices pick the refresh, clear, reload or close
 * branches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PMHelper : MonoBehaviour
{
    /// <summary>
    /// Gates touch handling in Update; set only by Init from the remote parameter.
    /// </summary>
    private bool enableDevConfig = false;

    /// <summary>
    /// Checked by OnGUI on every GUI pass, so the console stays drawn until the Exit button clears
    /// it.
    /// </summary>
    private bool isConsoleOpen = false;
    private string testConfigNameAppendix = "_Test";
    private readonly string localParameterUrlKey = "xmlUrl";

    private readonly string[] promptButtonsPM = new[] { "Load Production Config", "Load Test Config" };
    private readonly string[] promptButtons = new[] { "Clear", "Reload", "Exit" };
    /// <summary>
    /// Evaluated once when the component is created, so buttons keep a third of that screen width
    /// and an eighth of its height even if the screen size changes later.
    /// </summary>
    private readonly GUILayoutOption[] buttonOptions = { GUILayout.Width(Screen.width / 3f), GUILayout.Height(Screen.height / 8f) };

    /// <summary>
    /// Index of the next region in screenRects that the user must tap.
    /// </summary>
    int lastTouchID = 0;
    Rect[] screenRects;

    private static PMHelper m_Instance = null;
    public static PMHelper Instance
    {
        get
        {
            // Instance required for the first time? Search for it!
            if (m_Instance == null)
            {
                // Reuses an existing component in the scene before creating a new GameObject, so
                // only one instance is kept.
                m_Instance = (PMHelper)FindObjectOfType(typeof(PMHelper));
                if (m_Instance == null)
                {
                    GameObject gameObject = new GameObject(typeof(PMHelper).Name);
                    m_Instance = gameObject.AddComponent<PMHelper>();
                }

                // Keeps the console alive across scene loads, including the loading-scene reload
                // from ButtonAction.
                DontDestroyOnLoad(m_Instance.gameObject);
            }

            return m_Instance;
        }
    }

    public static void StartDebug(string suffix = "")
    {
        // An empty suffix keeps the current appendix, which starts as "_Test".
        if (!string.IsNullOrEmpty(suffix))
            Instance.testConfigNameAppendix = suffix;
        Instance.Init();
    }

    public static void StopDebug()
    {
        if (m_Instance != null)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }


    private void OnDestroy()
    {
        // Removes the handlers that Init added, so a destroyed instance is no longer called by
        // PluginManager.
        PluginManager.RefreshConfigFailEvent -= RefreshFail;
        PluginManager.RefreshConfigSuccessEvent -= RefreshSuccess;
    }

    void Update()
    {
        if (enableDevConfig == true && Input.touchCount > 0)
        {
            // Only the first touch is checked, and only when it lifts, so one tap advances the
            // sequence once.
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                ProcessTouch(Input.touches[0].position);
            }
        }
    }

    void OnGUI()
    {
        if (isConsoleOpen == true)
        {
            GUILayout.Label("Config Appendix");
            // Lets the appendix be edited before pressing "Load Test Config", which appends it to
            // the config URL.
            testConfigNameAppendix = GUILayout.TextField(testConfigNameAppendix);

            for (int i = 0; i < promptButtonsPM.Length; i++)
            {
                ButtonView(i, promptButtonsPM, PMButtonAction);
            }

            for (int i = 0; i < promptButtons.Length; i++)
            {
                ButtonView(i, promptButtons, ButtonAction);
            }
        }
    }

    private void ButtonView(int button, string[] buttons, Action<int> buttonAction)
    {
        //  create new button on GUI
        if (GUILayout.Button(buttons[button], buttonOptions))
        {
            // The index passed on is the button's position in its array, which the action methods
            // branch on.
            buttonAction(button);
        }
    }

    public void Init()
    {
        string enableTestGES = PluginManager.GetRemoteParameter("ENABLE_TEST_GESTURE");
        if (string.IsNullOrEmpty(enableTestGES))
        {
            enableDevConfig = false;
        }
        else
        {
            // Any value other than "true" in any letter case, such as "yes" or "1", leaves the
            // gesture off.
            enableDevConfig = string.Equals(enableTestGES, "true", StringComparison.InvariantCultureIgnoreCase);
        }

        if (!enableDevConfig)
        {
            enabled = false;
            if (m_Instance != null)
            {
                Destroy(m_Instance.gameObject);
                m_Instance = null;
            }
        }
        else
            enabled = true;

        PluginManager.RefreshConfigFailEvent += new PMAction(RefreshFail);
        PluginManager.RefreshConfigSuccessEvent += new PMAction(RefreshSuccess);

        // Calculate rects
        float extraScale = Screen.width / 2f;
        // Both sizes use half the screen width, so each region is a square; on a 1080-wide screen
        // each is 540 by 540.
        float extraScaleheight = Screen.width / 2f;
        lastTouchID = 0;

        // The tap order follows this array: five taps in the listed regions, with the last region
        // repeating the second.
        screenRects = new Rect[]{
            //topleft
            new Rect(0, 0, extraScale, extraScaleheight),

            //topright
            new Rect(Screen.width - extraScale, 0, extraScale, extraScaleheight),

            //bot right
            new Rect(Screen.width - extraScale, Screen.height - extraScaleheight, extraScale, extraScaleheight),

            //bot left
			new Rect(0,  Screen.height - extraScaleheight, extraScale, extraScaleheight),

            new Rect(Screen.width - extraScale, 0, extraScale, extraScaleheight)
        };
    }

    void RefreshFail()
    {
        PluginManager.ShowPopup("REFRESH FAIL", "REFRESH FAIL", "REFRESH FAIL");
    }

    void RefreshSuccess()
    {
        PluginManager.ShowPopup("REFRESH SUCCESS", "REFRESH SUCCESS", "REFRESH SUCCESS");
    }


    private void ProcessTouch(Vector2 touchPosition)
    {
        // A tap outside the expected region resets the sequence, and that tap is not counted as
        // the start of a new one.
        if (lastTouchID < screenRects.Length && screenRects[lastTouchID].Contains(touchPosition))
        {
            // Reaching the last index opens the console and resets, so the full sequence must be
            // repeated to reopen after closing.
            if (lastTouchID == (screenRects.Length - 1))
            {
                OpenDevPrompt();
                lastTouchID = 0;
            }
            else
            {
                lastTouchID++;
                Debug.Log(">>>>>>>>>>>>> lastTouchID " + lastTouchID);
            }
        }
        else
        {
            if (lastTouchID != 0)
            {
                lastTouchID = 0;
                Debug.Log(">>>>>>>>>>>>> zero " + lastTouchID);
            }
        }


    }

    private void OpenDevPrompt()
    {
        Debug.Log("OPEN PM CONSOLE");

        isConsoleOpen = true;
    }

    private void ButtonAction(int value)
    {
        Debug.Log("ButtonAction");

        if (value == 0)
        {
            Debug.Log("PM CLEARING...");
            // Clearing removes all PlayerPrefs keys and every subfolder of the persistent data
            // path recursively; files directly in that folder are kept.
            PlayerPrefs.DeleteAll();

            var directory = PMUtils.PersistentDataPath;
            if (Directory.Exists(directory))
            {
                var directories = GetFolderNames(directory);

                for (int i = 0; i < directories.Length; i++)
                {
                    // GetFolderNames returns full paths, so the folder name is taken and joined
                    // back onto the root with PMUtils.DirSeparator.
                    Directory.Delete((directory + PMUtils.DirSeparator + Path.GetFileName(directories[i])), true);
                }
            }
        }
        else if (value == 1)
        {
            // Loads the scene at build index 0; this object survives because of DontDestroyOnLoad.
            PMUtils.LoadScene(0);
        }
        else if (value == 2)
        {
            Debug.Log("CLOSE PM CONSOLE");

            isConsoleOpen = false;
        }
    }


    public string[] GetFolderNames(string directory)
    {
        Debug.Log(directory);
        if (Directory.Exists(directory))
        {
            string[] directories = Directory.GetDirectories(directory);
            List<string> directoryList = new List<string>();
            for (int i = 0; i < directories.Length; i++)
            {
                // Skips any directory whose path ends with ".meta"; a missing root returns an
                // empty array instead of throwing.
                if (directories[i].EndsWith(".meta") == false)
                {
                    int leng = directories[i].Length;

                    if (leng > 0 && leng <= directories[i].Length)
                        directoryList.Add(directories[i].Substring(0, leng));
                }
            }

            return directoryList.ToArray();
        }
        else
        {
            return new string[] { };
        }
    }

    private void PMButtonAction(int value)
    {
        if (value == 0)
        {
            Debug.Log("DEV CMD REFRESHING CONFIG: " + PluginManager.GetLocalParameter(localParameterUrlKey));
            PluginManager.RefreshConfig(PluginManager.GetLocalParameter(localParameterUrlKey));
        }
        else if (value == 1)
        {
            Debug.Log("DEV CMD REFRESHING TEST CONFIG: " + PluginManager.GetLocalParameter(localParameterUrlKey) + testConfigNameAppendix);
            // With URL "a" and appendix "_Test" this requests "a_Test"; the outcome is reported
            // through RefreshSuccess or RefreshFail popups.
            PluginManager.RefreshConfig(PluginManager.GetLocalParameter(localParameterUrlKey) + testConfigNameAppendix);
        }
    }
}
