/*
 * Applies setup data to a car by adding a temporary Setup component to the car's GameObject,
 * passing the data to its LoadSetup, and then destroying that component; it also keeps a list of
 * named car settings.
 */
using System.Collections.Generic;
using UnityEditor;
using UnityEngine;


public class UnityCarSettingsProcessor
{
    public List<CarSetting> settings;
    private readonly string defaultSettingsPath = "Assets/CarSettings/";

    public UnityCarSettingsProcessor()
    {
        this.settings = new List<CarSetting>();
    }

    public void LoadSetting(string data, CarDynamics carDynamics)
    {
        GameObject tempSetupObject = carDynamics.gameObject;
        Setup newSetup = tempSetupObject.AddComponent(typeof(Setup)) as Setup;
        newSetup.LoadSetup(data);
        
        // DestroyImmediate removes the temporary component straight away, so no Setup stays on the
        // car afterwards.
        Object.DestroyImmediate(newSetup);
    }

    public class CarSetting
    {
        public string settingName;
        public CarDynamics carDynamics;

        public CarSetting()
        {
            this.settingName = string.Empty;
        }
    }
}
