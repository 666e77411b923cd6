/*
 * OnGUIWindow subclass holding settings for a grid, a stress test and a car count, plus GUI styles
 * for power and torque.
 */
using UnityEngine;


public class UnitCarSettingsWindow : OnGUIWindow
{
    public int gridWidth = 354;
    public int gridHeight = 262;
    public bool stressTest;
    [HideInInspector]
    public int carsNumber;

    public GUIStyle powerStyle;
    public GUIStyle torqueStyle;
    
    private void LoadGrid()
    {
    }  
}
