/*
 * On start, restores the normal time scale and loads the configured scene, which defaults to the
 * menu scene. It warns instead if the name is empty.
 */
using System.Collections;
using UnityEngine;
using ParkingGame.Gameplay;

public class LoadSceneOnStart : MonoBehaviour
{
	public string sceneName = UnitySceneManager.MenuSceneName;

	IEnumerator Start()
	{
		if (string.IsNullOrEmpty(sceneName))
		{
			Debug.LogWarning("Scene name is not set");
		}
		else
		{
			Time.timeScale = 1f;
			UnitySceneManager.LoadUnityScene(sceneName);
		}
		yield return null;
	}
}
