/*
 * Keeps a label showing the current game mode. It subscribes to mode changes in Start, applies the
 * current mode at once, and unsubscribes on destroy.
 */
using System;
using System.Linq;
using Settings;
using UnityEngine;

public class SetGameModeName : MonoBehaviour
{
	[Serializable]
	public class GameModeDisplay
	{
		public GameMode gameMode;
		public string displayName;
	}
    
	public Label label;
	public GameModeDisplay[] displayNames;

	private Label Label {
		get
		{
			if (label == null)
				label = GetComponent<Label>();
			return label;
		}
	}
	
	private void Start()
	{
		GameSettings.Instance.levelSettings.GameModeChanged += HandleGameModeChanged;
		HandleGameModeChanged(GameSettings.Instance.levelSettings.GameMode);
	}
	
	private void OnDestroy()
	{
		GameSettings.Instance.levelSettings.GameModeChanged -= HandleGameModeChanged;
	}
	
	private void HandleGameModeChanged(GameMode gameMode)
	{
		// The first entry whose mode matches wins; with no match, the enum member's own name is
		// shown.
		var display = displayNames.FirstOrDefault(x => x.gameMode == gameMode);
		if (display == null)
			Label.Text = gameMode.ToString();
		else
			Label.Text = display.displayName;
	}
}
