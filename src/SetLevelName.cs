/*
 * Shows the level's name on a label each time the vehicle-loaded event fires.
 */
using ParkingGame.Gameplay;
using Settings;
using UnityEngine;

public class SetLevelName : MonoBehaviour {
	
	public Label label;
	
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
		GameManager.Instance.VehicleLoaded += HandleLevelLoaded;
	}
	
	private void OnDestroy()
	{
		if (GameManager.Instance)
			GameManager.Instance.VehicleLoaded -= HandleLevelLoaded;
	}
	
	private void HandleLevelLoaded()
	{
		int levelId;
		// Strips every "level" substring and shows the number if the rest parses, so "level12"
		// shows "12"; otherwise the full name is shown.
		if (int.TryParse(GameSettings.Instance.levelSettings.LevelName.Replace("level", string.Empty), out levelId))
			Label.Text = levelId.ToString();
		else
			Label.Text = GameSettings.Instance.levelSettings.LevelName;
	}
}
