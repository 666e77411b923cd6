/*
 * Draws a centred Menu button that loads the Demo Menu scene.
 */
using UnityEngine;

public class MenuButtonDemo : MonoBehaviour
{

	private void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width / 2 - 30, 1, 60, 45), "Menu"))
		{
			Application.LoadLevel("Demo Menu");
		}
	}
}
