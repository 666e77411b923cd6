/*
 * Stores which plugins are switched on for each target platform: one ScriptableObject asset holds
 * a PluginConfig list per platform plus two build flags. Each entry points to a shared
 * PluginDefinition and keeps its own enabled state and init value.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


namespace BRANODEX.Settings
{
	[Serializable]
	public class EnabledPlugins : ScriptableObject
	{
		public bool enableMultidex;
		public bool disableBackup;
		public List<PluginConfig> iOSPlugins = new List<PluginConfig>();
		public List<PluginConfig> tvOSPlugins = new List<PluginConfig>();
		public List<PluginConfig> androidPlugins = new List<PluginConfig>();
		public List<PluginConfig> amazonPlugins = new List<PluginConfig>();
		public List<PluginConfig> windowsPlugins = new List<PluginConfig>();
		public List<PluginConfig> webplayerPlugins = new List<PluginConfig>();
	}


	[Serializable]
	public class PluginConfig
	{
		public PluginDefinition pluginDefinition;
		public bool isEnabled = false;
		/// <summary>
		/// This starts at 3, while PluginDefinition.defaultInitValue starts at 1; the two fields
		/// are set separately.
		/// </summary>
		public int defaultInitValue = 3;
		public string cachedName;
		public string tag;
		public bool isRequired;
		public int cachedPluginId;
		public bool stagedToRemove;
	}
}
