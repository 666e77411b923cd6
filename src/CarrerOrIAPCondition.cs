/*
 * Treats the condition as met when the item or its dependencies are purchased, or when no level of
 * the chosen mode is locked at Normal difficulty for cars. Otherwise the check itself opens the
 * popup menu.
 */
using UnityEngine;
using System.Collections.Generic;
using ParkingGame.Scoring;

/// <summary>
/// CarrerOrIAPCondition - check if carrer is completed and inform user about IAP if not.
/// </summary>
public class CarrerOrIAPCondition : ButtonCondition {

    public IAP.IAPItemID itemID;
    public GameMode gameMode;
    public string menuPopupName;

    private List<LevelScoreData> CurrentModeScoreData;

    public override bool IsFullfiled () {

        if (IAP.StoreManager.Instance.ItemOrDependenciesPurchaseCheck(itemID) || isCarrerCompleted()) {
            return true;
        } else {
            MenuManager.Instance.OpenMenu(menuPopupName, true);
            return false;
        }

    }

    private bool isCarrerCompleted() {
        CurrentModeScoreData = LevelScoreDataManager.Instance.LoadModeScores(gameMode, GameDifficulty.Normal, VehicleType.Car);

        bool mode1State = true;
  
        // An empty score list leaves the result true.
        for (int i = 0; i < CurrentModeScoreData.Count; i++) {
            if (CurrentModeScoreData[i].LevelState == LevelState.Locked) {
                mode1State = false;
            }
        }

        return mode1State;
    }
}
