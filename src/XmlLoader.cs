using System.IO;

/// <summary>
/// Where the plugin layer keeps downloaded ad and config files.
/// </summary>
public static class XmlLoader
{
	public static string GetXmlDirectoryPath()
	{
		string path = PMUtils.PersistentDataPath + PMUtils.DirSeparator + "PMXml";
		Directory.CreateDirectory(path);
		return path;
	}
}
