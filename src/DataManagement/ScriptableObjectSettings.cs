/*
 * Base for settings assets kept under Resources/Configuration/. It gives that folder's editor path
 * and a typed loader that builds Resources-relative paths.
 */
using UnityEngine;

namespace DataManagement {
	/// <summary>
	/// Base for scriptable objects.
	/// </summary>
	public class ScriptableObjectSettings : ScriptableObject {
		protected static readonly string SettingsDirectory = "Configuration/";

		protected static string DirectoryPath {
			get {
				return "Assets/Resources/" + SettingsDirectory;
			}
		}

		protected static T LoadSettingsResource<T>(string fileName, string subdirectory) where T : ScriptableObjectSettings {
			// The as cast yields null when nothing is found or the asset has another type.
			return Resources.Load(SettingsDirectory + subdirectory + fileName) as T;

		}
	}
}
