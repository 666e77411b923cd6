using System;
using System.Collections.Generic;
using ParkingGame.Levels;

namespace ParkingGame.GameConfiguration
{
    /// <summary>
    /// Root game configuration; all per-mode and per-level lookups go through ModeConfigs.
    /// </summary>
    public class GameConfig
    {
        public GameConfig()
        {
            // Starts as an empty array rather than null, so callers can iterate it without a
            // check.
            this.GameModeOrder = new GameMode[0];
            this.TimeSettings = new TimeSettings();
        }

        public bool EndGameAtCrash { get; set; }

        public ScoringMode ScoringMode { get; set; }

        public TimeSettings TimeSettings { get; set; }

        public GameMode[] GameModeOrder { get; set; }

        public string[] CustomParameterNames { get; set; }

        public Dictionary<GameMode, GameModeConfig> ModeConfigs { get; set; }

        public bool TryGetSceneryName(GameMode gameMode, string levelName, out string sceneryName)
        {
            GameModeConfig modeConfig;
            // A null ModeConfigs or a missing mode both report not found, never an exception.
            if (this.ModeConfigs != null && this.ModeConfigs.TryGetValue(gameMode, out modeConfig))
            {
                return modeConfig.TryGetSceneryName(levelName, out sceneryName);
            }
            sceneryName = null;
            return false;
        }

        public bool TryGetVehicleType(GameMode gameMode, string levelName, out VehicleType vehicleType)
        {
            GameModeConfig modeConfig;
            if (this.ModeConfigs != null && this.ModeConfigs.TryGetValue(gameMode, out modeConfig))
            {
                return modeConfig.TryGetVehicleType(levelName, out vehicleType);
            }
            vehicleType = VehicleType.Unknown;
            return false;
        }

        /// <summary>
        /// Returns the first mode, in enum declaration order, whose mode-level VehicleType matches;
        /// per-level vehicle overrides are not checked.
        /// </summary>
        public bool TryGetGameModeWithDefaultVehicle(VehicleType vehicleType, out GameMode gameMode)
        {
            GameModeConfig modeConfig;
            if (this.ModeConfigs != null)
            {
                // Order matters: if two modes share a vehicle, the one declared first in GameMode
                // wins.
                foreach (GameMode mode in Enum.GetValues(typeof(GameMode)))
                {
                    if (this.ModeConfigs.TryGetValue(mode, out modeConfig) &&
                        modeConfig.VehicleType == vehicleType)
                    {
                        gameMode = mode;
                        return true;
                    }
                }
            }
            // Unknown is the result when nothing matches or ModeConfigs is null.
            gameMode = GameMode.Unknown;
            return false;
        }

        /// <summary>
        /// Tries getting custom parameter value for given name, level name and game mode.
        /// </summary>
        /// <param name="gameMode">Type of game play mode.</param>
        /// <param name="customParameterName">Name of the custom parameter.</param>
        /// <param name="customParameterValue">Value of the custom parameter found in configuration.</param>
        /// <returns>
        /// <c>true</c>, if custom parameter value was found for given game mode in configuration, <c>false</c> otherwise.
        /// </returns>
        public bool TryGetCustomParameter(
            GameMode gameMode,
            string levelName,
            string customParameterName,
            out string customParameterValue)
        {
            GameModeConfig modeConfig;
            if (this.ModeConfigs != null && this.ModeConfigs.TryGetValue(gameMode, out modeConfig))
            {
                // String parameters are resolved per level, falling back to mode defaults only
                // when the level has no entry.
                return modeConfig.TryGetCustomParameter(levelName, customParameterName, out customParameterValue);
            }
            customParameterValue = null;
            return false;
        }

        /// <summary>
        /// Tries getting custom parameter value for given name, level name and game mode.
        /// </summary>
        /// <param name="gameMode">Type of game play mode.</param>
        /// <param name="levelName">Name of the level.</param>
        /// <param name="customParameterName">Name of the custom parameter.</param>
        /// <param name="customParameterValue">Value of the custom parameter found in configuration.</param>
        /// <returns>
        /// <c>true</c>, if custom parameter value was found for given game mode, level name in configuration,
        /// <c>false</c> otherwise.
        /// </returns>
        public bool TryGetCustomParameter(
            GameMode gameMode,
            string levelName,
            string customParameterName,
            out object customParameterValue)
        {
            GameModeConfig modeConfig;
            if (this.ModeConfigs != null && this.ModeConfigs.TryGetValue(gameMode, out modeConfig))
            {
                // Object (view) parameters are resolved per level, falling back to mode defaults
                // only when the level has no entry.
                return modeConfig.TryGetCustomParameter(levelName, customParameterName, out customParameterValue);
            }
            customParameterValue = null;
            return false;
        }

        /// <summary>
        /// Tries getting custom parameter value for given name and game mode.
        /// </summary>
        /// <param name="gameMode">Type of game play mode.</param>
        /// <param name="customParameterName">Name of the custom parameter.</param>
        /// <param name="customParameterValue">Value of the custom parameter found in configuration.</param>
        /// <returns>
        /// <c>true</c>, if custom parameter value was found for given game mode in configuration, <c>false</c> otherwise.
        /// </returns>
        public bool TryGetCustomParameter(GameMode gameMode, string customParameterName, out object customParameterValue)
        {
            GameModeConfig modeConfig;
            if (this.ModeConfigs != null && this.ModeConfigs.TryGetValue(gameMode, out modeConfig))
            {
                // Reads only the mode's own view parameters and ignores any level overrides.
                return modeConfig.TryGetCustomParameter(customParameterName, out customParameterValue);
            }
            customParameterValue = null;
            return false;
        }
    }
}
