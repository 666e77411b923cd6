/*
 * Defines the base names of the settings assets and their file names. Each file name is built by
 * appending one shared extension, so every name pair stays consistent.
 */
namespace BRANODEX
{
    public class Constants
    {
        /// <summary>
        /// This is private, so only the constants below use it.
        /// </summary>
        const string assetExtension = ".asset";

        // Settings folder paths
        public const string pluginsConfigName = "PluginsConfig";
        /// <summary>
        /// The strings are joined at build time, so "PluginsConfig" plus ".asset" gives
        /// "PluginsConfig.asset".
        /// </summary>
        public const string pluginsConfigNameWithExtension = pluginsConfigName + assetExtension;
        public const string scriptingDefinesName = "ScriptingDefines";
        public const string scriptingDefinesNameWithExtension = scriptingDefinesName + assetExtension;
        public const string editorConfigName = "EditorConfig";
        public const string editorConfigNameWithExtension = editorConfigName + assetExtension;
    }
}
