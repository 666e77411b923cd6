/*
 * Displays how many missions for the current mode, difficulty and vehicle type have at least one
 * star, written as a count over the total, and shows a picture for the selected vehicle. Awake
 * subscribes to the three level-setting change events and to the game manager's finish event. It
 * then builds a vehicle-to-image map from the children of imagesParent. Every one of these events
 * funnels into Refresh, which reloads the scores and rewrites the title.
 */
using ParkingGame.Gameplay;
using ParkingGame.Scoring;
using Settings;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionCountForCurrentGameMode : MonoBehaviour {

    /// <summary>
    /// Defines title appendix which is attached to title e.g. :"uncompleted" or "missions"
    /// </summary>
    public string titleAppendix = string.Empty;
    public exSpriteFont title;
    private GameMode gameMode;
    private GameDifficulty gameDifficulty;
    private VehicleType vehicleType;
    /// <summary>
    /// Cast from -1 so that the first Refresh sees a change for any defined vehicle type other than
    /// -1 and turns that vehicle's image on.
    /// </summary>
    private VehicleType currentVehicleType = (VehicleType)(-1);
    private List<LevelScoreData> modeScores;

    public Transform imagesParent;	

	private Dictionary<VehicleType, GameObject> images;	

    private void Awake() {
		GameSettings.Instance.levelSettings.GameModeChanged += HandleGameModeChanged;
		GameSettings.Instance.levelSettings.GameDifficultyChanged += HandleGameDifficultyChanged;
		GameSettings.Instance.levelSettings.VehicleTypeChanged += HandleVehicleTypeChanged;
		// If the game manager does not exist yet, the finish subscription waits for its
		// InstanceInit event.
		if (!GameManager.Instance)
		{
			GameManager.InstanceInit += HandleGameManagerInstanceInit;
		}
		else
		{
			HandleGameManagerInstanceInit();
		}
		if (imagesParent)
		{
			images = new Dictionary<VehicleType, GameObject>();
			foreach (Transform child in imagesParent)
			{
				// Child names must match a VehicleType name exactly; two children with the same
				// name make Add throw.
				if (Enum.IsDefined(typeof(VehicleType), child.gameObject.name))
				{
					images.Add((VehicleType)Enum.Parse(typeof(VehicleType), child.gameObject.name), child.gameObject);
				}
				else
				{
					Debug.LogWarning("Image \"" + child.gameObject.name + "\": VehicleType missing");
				}
				// Every child starts hidden, unmatched ones included; Refresh later enables only
				// the current vehicle's image.
				child.gameObject.SetActive(false);
			}
		}
		Refresh();
    }

	private void HandleGameManagerInstanceInit()
	{		
		GameManager.Instance.GameFinished += HandleGameFinished;
	}

	private void OnDestroy()
    {
        if (GameSettings.Instance != null)
        {
            GameSettings.Instance.levelSettings.VehicleTypeChanged -= HandleVehicleTypeChanged;
            GameSettings.Instance.levelSettings.GameDifficultyChanged -= HandleGameDifficultyChanged;
            GameSettings.Instance.levelSettings.GameModeChanged -= HandleGameModeChanged;
        }

        if (GameManager.Instance)
        {
            GameManager.Instance.GameFinished -= HandleGameFinished;
        }

		// Removed unconditionally, because removing a handler that was never added has no effect.
		GameManager.InstanceInit -= HandleGameManagerInstanceInit;
	}

    private void HandleGameFinished()
    {
        Refresh();
    }

    private void HandleGameModeChanged(GameMode obj)
    {
        Refresh();
    }

    private void HandleGameDifficultyChanged(GameDifficulty obj)
    {
        Refresh();
    }

    private void HandleVehicleTypeChanged(VehicleType obj)
    {
        Refresh();
    }

    private void Refresh() {
        gameMode = GameSettings.Instance.levelSettings.GameMode;
        gameDifficulty = GameSettings.Instance.levelSettings.GameDifficulty;
        vehicleType = GameSettings.Instance.levelSettings.VehicleType;
        modeScores = LevelScoreDataManager.Instance.LoadModeScores(gameMode, gameDifficulty, vehicleType);

        int startedMissions = 0;
        foreach (LevelScoreData item in modeScores) {
            // A level counts only when it is not locked and has earned at least one star.
            if (item.LevelState != LevelState.Locked && item.StarCount > 0) {
                startedMissions++;
            }
        }

		if (images != null && vehicleType != currentVehicleType)
		{
			GameObject currentVehicleImage;
			// TryGetValue leaves the out value null for a missing key, so the checks skip vehicles
			// that have no image.
			images.TryGetValue(currentVehicleType, out currentVehicleImage);
			if (currentVehicleImage)
				currentVehicleImage.SetActive(false);

			currentVehicleType = vehicleType;
			currentVehicleImage = null;
			images.TryGetValue(currentVehicleType, out currentVehicleImage);
			if (currentVehicleImage)
				currentVehicleImage.SetActive(true);
		}

		// For example, 5 counted levels out of 12 with appendix " missions" produce "5/12
		// missions".
		title.text = string.Format("{0}/{1}{2}", startedMissions, modeScores.Count, titleAppendix);
        title.Commit();
    }
}
