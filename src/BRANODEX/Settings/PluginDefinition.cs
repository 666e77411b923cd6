/*
 * Describes one plugin as a ScriptableObject asset: its identity, the define tied to disabling it,
 * a default init value, and which platforms support it, enable it by default or require it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


namespace BRANODEX.Settings
{
    [Serializable]
	public class PluginDefinition : ScriptableObject
    {
        public int referenceCount;
        public int uniqueDefinitionId;
        public string name = string.Empty;
        /// <summary>
        /// The field is still serialized, and the Obsolete attribute flags any code that reads or
        /// writes it.
        /// </summary>
        [Obsolete("This value is unused")]
        public string path = string.Empty;
        public string disableDefine = string.Empty;
        public int defaultInitValue = 1;
        public string tag = string.Empty;
        public bool isAndroidLibrary = true;
        public List<Platform> supportedPlatforms = new List<Platform>();
        public List<Platform> defaultPlatforms = new List<Platform>();
        public List<Platform> requiredOnPlatforms = new List<Platform>();
    }
}
