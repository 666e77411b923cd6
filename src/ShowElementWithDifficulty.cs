/*
 * Sets this object's active state from the current game difficulty at Start and on every
 * difficulty change.
 */
using System;
using UnityEngine;

public class ShowElementWithDifficulty : MonoBehaviour {
	public GameDifficulty[] difficultiesActive;
	public bool stateWithDifficulty;

	void Start() {
		Settings.GameSettings.Instance.levelSettings.GameDifficultyChanged += HandleGameDifficultyChanged;
		SetState(Settings.GameSettings.Instance.levelSettings.GameDifficulty);
	}

	private void OnDestroy()
	{
		Settings.GameSettings.Instance.levelSettings.GameDifficultyChanged -= HandleGameDifficultyChanged;
	}
	
	private void HandleGameDifficultyChanged(GameDifficulty difficulty)
	{
		SetState(difficulty);
	}

	private void SetState(GameDifficulty difficulty) {
		// If the difficulty is listed, the object takes stateWithDifficulty, otherwise the
		// opposite; an empty list always gives the opposite.
		if (Array.Exists(difficultiesActive, x => x == difficulty)) {
			gameObject.SetActive(stateWithDifficulty);
		}
		else {
			gameObject.SetActive(!stateWithDifficulty);
		}
	}
}
