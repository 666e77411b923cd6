using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Paths, rectangles and scene loading shared by the plugin layer.
/// </summary>
public static class PMUtils
{
	public static string PersistentDataPath
	{
		get { return Application.persistentDataPath; }
	}

	public static readonly char DirSeparator = System.IO.Path.DirectorySeparatorChar;

	/// <summary>
	/// A rectangle in pixels from position and size given as fractions of the screen.
	/// </summary>
	public static Rect MakeRect(float x, float y, float width, float height)
	{
		return new Rect(x * Screen.width, y * Screen.height, width * Screen.width, height * Screen.height);
	}

	public static void LoadScene(int index)
	{
		SceneManager.LoadScene(index);
	}
}
