/*
 * Builds paths under Unity's persistent data folder and creates directories there only if they are
 * missing. DataPath is computed on first read and then cached.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Utilities for file input/output
/// </summary>
public static class IOUtils
{
	private static string dataPath;
	public static string DataPath
	{
		get
		{
			if (dataPath == null)
			{
				// The cached path always ends with the separator, so callers append a relative
				// name directly. Static initializers have already set directorySeparator before
				// this runs.
				dataPath = Application.persistentDataPath + directorySeparator;
			}
			return dataPath;
		}
	}

	public static readonly string directorySeparator = "/";

	private static string FixPaths(string directory)
	{
		return directory;
	}

	public static void CreateDirectory(string directory)
	{
		directory = FixPaths(directory);
		if (!Directory.Exists(directory))
			Directory.CreateDirectory(directory);
	}

	public static void CreateDirectoryInDataPath(string directory)
	{
		// The relative name is joined onto DataPath, so it must not start with a separator.
		directory = FixPaths(DataPath + directory);
		if (!Directory.Exists(directory))
			CreateDirectory(directory);
	}
}
