/*
 * The build's type and version, kept as XML in the streaming-assets folder (see BuildInfoDataManager)
 * and shown by BuildVersionGUI.
 */
namespace BuildVersionInfo
{
    public class BuildInfoDefinition
    {
        public BuildInfoType BuildType { get; set; }

        public string Version { get; set; }

        public override string ToString()
        {
            return BuildType + " " + Version;
        }
    }
}
