/*
 * Holds controller menu settings as a ScriptableObject asset: one entry per menu with a menu name,
 * a default button name and button names to ignore. LoadSettings fetches the asset by its fixed
 * file name and subdirectory through the base class's LoadSettingsResource.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ControllerMenuSupport
{
    public class ControllerMenuSupportSettings : DataManagement.ScriptableObjectSettings
    {
        private const string fileName = "ControllerMenuSupportSettings";
        private const string fileSubdirectory = "ControllerMenuSupport/";

        public MenuConfiguration[] menuConfigurations;

        public static ControllerMenuSupportSettings LoadSettings()
        {
            return LoadSettingsResource<ControllerMenuSupportSettings>(fileName, fileSubdirectory);
        }
    }

    [Serializable]
    public class MenuConfiguration
    {
        public string menuName;
        public string defaultButtonName;
        public string[] ignoredButtons;
    }
}
