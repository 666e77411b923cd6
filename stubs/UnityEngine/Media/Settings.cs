// Stand-in for the Unity engine: RenderSettings (fog distances) and SystemInfo (this machine's memory, the fixed operating system of a desktop machine; the device model is a setting).
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static float fogStartDistance { get; set; } = 0f;
		public static float fogEndDistance { get; set; } = 300f;
	}

	public static class SystemInfo
	{
		/// <summary>Megabytes of RAM: this machine's memory, as the runtime sees it.</summary>
		public static int systemMemorySize { get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static string operatingSystem { get { return "Windows 10  (10.0.19045) 64bit"; } }
		public static string deviceModel { get; internal set; } = "PC";
	}
}
