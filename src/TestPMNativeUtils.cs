/*
 * Debug overlay for PMNativeUtils. Each OnGUI pass draws two buttons: one logs the app version,
 * and the other calls GetPlistDict with "testplist" and logs every returned key/value pair.
 */
using UnityEngine;
using BRANODEX.Utils;
using System.Collections.Generic;
using System;

public class TestPMNativeUtils : MonoBehaviour
{



    void OnGUI()
    {
        if (GUI.Button(new Rect(500, 10, 100, 50), "Get App Version"))
        {
            Debug.Log("App Verssion: " + PMNativeUtils.GetAppVersion());
        }

        if (GUI.Button(new Rect(500, 70, 100, 50), "Get Plist"))
        {
            Debug.Log("Plist content: ");
            Dictionary<string, string> plistDict = PMNativeUtils.GetPlistDict("testplist");

            foreach (KeyValuePair<string, string> kvp in plistDict)
            {
                Debug.Log(kvp.Key + "   :   " + kvp.Value);
            }
        }
    }
}
