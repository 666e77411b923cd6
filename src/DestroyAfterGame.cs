/*
 * HandleGameRestart destroys this object, and OnDestroy detaches that handler from GameRestart
 * while a GameManager instance still exists.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class DestroyAfterGame : MonoBehaviour
{
	void Start()
	{
	}

	void OnDestroy()
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.GameRestart -= HandleGameRestart;
		}
	}

	void HandleGameRestart()
	{
		Destroy(gameObject);
	}
}
