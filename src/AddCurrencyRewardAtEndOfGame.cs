/*
 * Grants in-game currency when a level is completed with more stars than the player had on it
 * before, and offers a video ad that grants the same amount again. HandleGameStarted reads the
 * level settings, the configured "reward" base value and the stars already earned.
 * HandleGameFinished works out the award from the finishing stars, adds it to the store's
 * currency, shows or hides the hint and double-reward objects, and raises
 * CurrencyRewardCalculated. Both handlers are subscribed in Awake to GameManager events, and the
 * start handler must run before the finish handler or the star baseline is wrong.
 */
using BuildVersionInfo;
using IAP;
using ParkingGame;
using ParkingGame.GameConfiguration;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using Settings;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class AddCurrencyRewardAtEndOfGame : MonoBehaviour
{
    int startStarCount;
    int endStarCount;
    int rewardValue;
    /// <summary>
    /// Holds the level's configured base reward as a boxed value, which is later unboxed as an int;
    /// HandleGameFinished does nothing while it is null.
    /// </summary>
    private object tmp;

    //Level settings
    GameMode gameMode;
    GameDifficulty gameDifficulty;
    VehicleType vehicleType;
    string levelName;

    public GameObject notEarnedGoldYetObject;

    //Double ad reward
    public GameObject doubleRewardButton;
    ConditionalButton doubleRewardConditionalButton;

    // Public Instance variable
    private static AddCurrencyRewardAtEndOfGame instance = null;
    public static AddCurrencyRewardAtEndOfGame Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(AddCurrencyRewardAtEndOfGame)) as AddCurrencyRewardAtEndOfGame;
            }
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    /// <summary>
    /// Raised with the amount to display and whether the level already had all three stars before
    /// this game.
    /// </summary>
    public Action<int, bool> CurrencyRewardCalculated;

    private void Awake()
    {
        GameManager.Instance.GameStarted += HandleGameStarted;
        GameManager.Instance.GameFinished += HandleGameFinished;

        if (doubleRewardButton != null)
        {
            doubleRewardConditionalButton = doubleRewardButton.GetComponent<ConditionalButton>();
            if (doubleRewardConditionalButton != null)
            {
                doubleRewardConditionalButton.ButtonUp += HandleVideoWatched;
            }
        }
    }

    private void OnDestroy()
    {
        if (GameManager.Instance)
        {
            GameManager.Instance.GameFinished -= HandleGameFinished;
            GameManager.Instance.GameStarted -= HandleGameStarted;
        }

        if (doubleRewardConditionalButton != null)
        {
            doubleRewardConditionalButton.ButtonUp -= HandleVideoWatched;
        }
    }

    void GetLevelParams()
    {
        gameMode = GameSettings.Instance.levelSettings.GameMode;
        gameDifficulty = GameSettings.Instance.levelSettings.GameDifficulty;
        vehicleType = GameSettings.Instance.levelSettings.VehicleType;
        levelName = GameSettings.Instance.levelSettings.LevelName;
    }

    void HandleGameStarted()
    {
        GetLevelParams();

        if (GameConfigDataManager.Instance.Config.TryGetCustomParameter(gameMode, levelName, "reward", out tmp))
        {
            if (notEarnedGoldYetObject != null)
            {
                notEarnedGoldYetObject.SetActive(false);
            }

            // Without a level list, the start count is set to 3, the maximum, which makes
            // CalculateRewardValue return 0.
            string[] levelNames = LevelDataManager.Instance.GetLevelList(gameMode);
            if (levelNames == null)
            {
                startStarCount = 3;
            }
            else
            {
                // The scores list is read at the same index as the level-name list, so the two
                // lists must be in the same order.
                List<LevelScoreData> scores = LevelScoreDataManager.Instance.LoadModeScores(gameMode, gameDifficulty, vehicleType);
                //find level by name
                for (int i = 0; i < levelNames.Length; i++)
                {
                    if (levelNames[i] == levelName)
                    {
                        startStarCount = scores[i].StarCount;
                        break;
                    }
                }
            }
        }
    }

    void HandleGameFinished()
    {
        if (tmp != null)
        {
            int rewardValue = CalculateRewardValue();

            if (rewardValue > 0)
            {
                StoreManager.Instance.SetCurrencyCount(StoreManager.Instance.CurrencyCount + rewardValue);
            }

            // The hint is shown only when three stars were reached neither in this game nor in an
            // earlier one.
            if (endStarCount < 3 && startStarCount < 3)
            {
                if (notEarnedGoldYetObject != null)
                {
                    notEarnedGoldYetObject.SetActive(true);
                }
            }

            if (doubleRewardButton != null)
            {
                doubleRewardButton.SetActive(rewardValue > 0 && VideoAdRequest.IsVideoAdAvailable(VideoAdRequest.VideoAdVariant.CURRENCY_REWARD_DOUBLE));
            }

            if (startStarCount < 3)
            {
                OnCurrencyRewardCalculated(rewardValue, false);
            }
            else
            {
                OnCurrencyRewardCalculated(rewardValue, true);
            }
        }
    }

    /// <summary>
    /// Grants the award a second time, so the player ends up with double the first grant, and
    /// reports twice the amount; the button is hidden first so it can't be used again until it is
    /// shown.
    /// </summary>
    void HandleVideoWatched(Button obj)
    {
        if (doubleRewardButton != null)
        {
            doubleRewardButton.SetActive(false);
        }

        int rewardValue = CalculateRewardValue();
        if (rewardValue > 0)
        {
            StoreManager.Instance.SetCurrencyCount(StoreManager.Instance.CurrencyCount + rewardValue);
            OnCurrencyRewardCalculated(2 * rewardValue, false);
        }
    }

    /// <summary>
    /// Awards a quarter of the base value for each newly earned star, plus another quarter when the
    /// game ends on three stars, and only for a completed level that gained stars from below three.
    /// For a base of 100, going from 1 to 3 stars gives (int)(100 * 0.5) = 50, plus 25, so 75. A
    /// double-reward video then adds another 75 and reports 150. The method also stores the
    /// finishing star count, which HandleGameFinished reads afterwards.
    /// </summary>
    int CalculateRewardValue()
    {
        int rewardValue = 0;
        endStarCount = GameManager.Instance.Score.StarCount;
        if (GameManager.Instance.GameResult == GameResult.LevelCompleted
            && endStarCount - startStarCount > 0 && startStarCount < 3)
        {
            // stars
            rewardValue = (int)((int)tmp * ((endStarCount - startStarCount) * 0.25f));
            //bonus
            if (endStarCount == 3)
            {
                rewardValue += (int)((int)tmp * 0.25f);
            }

            return rewardValue;
        }

        return 0;
    }

    private void OnCurrencyRewardCalculated(int amount, bool alreadyMax)
    {
        if (CurrencyRewardCalculated != null)
            CurrencyRewardCalculated(amount, alreadyMax);
    }

}
