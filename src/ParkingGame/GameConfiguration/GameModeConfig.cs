using System;
using System.Collections.Generic;
using ParkingGame.Levels;

namespace ParkingGame.GameConfiguration
{
    /// <summary>
    /// Mode-wide defaults inherited from CommonConfig, with optional overrides per level name.
    /// </summary>
    public class GameModeConfig : CommonConfig
    {
        public Dictionary<string, ModeLevelConfig> LevelsConfig { get; set; }

        /// <summary>
        /// Tries getting scenery name for level name from configuration.
        /// </summary>
        /// <param name="levelName">Name of the level.</param>
        /// <param name="sceneryName">Name of the scenery used for level.</param>
        /// <returns>
        /// <c>true</c>, if scenery name was set, <c>false</c> otherwise. If the method fails <c>sceneryName</c> is set
        /// to its default value <c>null</c>.
        /// </returns>
        public bool TryGetSceneryName(string levelName, out string sceneryName)
        {
            ModeLevelConfig levelConfig;
            // A level's scenery is used only when it is non-empty, so an empty string falls
            // through to the mode default.
            if (this.LevelsConfig != null &&
                this.LevelsConfig.TryGetValue(levelName, out levelConfig) &&
                !string.IsNullOrEmpty(levelConfig.SceneryName))
            {
                sceneryName = levelConfig.SceneryName;
                return true;
            }
            // Example: level scenery "" and mode scenery "City" gives "City" with true.
            if (!string.IsNullOrEmpty(this.SceneryName))
            {
                sceneryName = this.SceneryName;
                return true;
            }
            sceneryName = null;
            return false;
        }

        /// <summary>
        /// Tries getting type of vehicle used for given level name.
        /// </summary>
        /// <param name="levelName">Name of the level.</param>
        /// <param name="vehicleType">Type of the vehicle used on level.</param>
        /// <returns>
        /// <c>true</c>, if vehicle type was set, <c>false</c> otherwise. If the method fails <c>vehicleType</c> is set
        /// to its default value <c>VehicleType.Unknown</c>.
        /// </returns>
        public bool TryGetVehicleType(string levelName, out VehicleType vehicleType)
        {
            ModeLevelConfig levelConfig;
            // An undefined enum value counts as not set, and the mode default is then used.
            if (this.LevelsConfig != null &&
                this.LevelsConfig.TryGetValue(levelName, out levelConfig) &&
                Enum.IsDefined(typeof(VehicleType), levelConfig.VehicleType))
            {
                vehicleType = levelConfig.VehicleType;
                return true;
            }

            // Unknown passes IsDefined if it is declared in the enum, so the mode default of
            // Unknown still returns true.
            if (Enum.IsDefined(typeof(VehicleType), this.VehicleType))
            {
                vehicleType = this.VehicleType;
                return true;
            }
            vehicleType = VehicleType.Unknown;
            return false;
        }

        /// <summary>
        /// Tries getting value of the custom parameter for given name and level name.
        /// </summary>
        /// <param name="levelName">Name of the level.</param>
        /// <param name="customParameterName">Name of the custom parameter.</param>
        /// <param name="customParameterValue">Value of the custom parameter.</param>
        /// <returns>
        /// <c>true</c>, if custom parameter value was found in configuration, <c>false</c> otherwise.
        /// </returns>
        public bool TryGetCustomParameter(string levelName, string customParameterName, out string customParameterValue)
        {
            ModeLevelConfig levelConfig;
            // If the level entry exists but lacks the parameter, the result is false; the mode's
            // CustomParameters are not consulted.
            if (this.LevelsConfig != null && this.LevelsConfig.TryGetValue(levelName, out levelConfig))
            {
                return levelConfig.TryGetCustomParameter(customParameterName, out customParameterValue);
            }
            else if (this.CustomParameters != null &&
                     this.CustomParameters.TryGetValue(customParameterName, out customParameterValue))
            {
                return true;
            }
            customParameterValue = null;
            return false;
        }

        /// <summary>
        /// Tries getting value of the custom parameter for given name and level name.
        /// </summary>
        /// <param name="levelName">Name of the level.</param>
        /// <param name="customParameterName">Name of the custom parameter.</param>
        /// <param name="customParameterValue">Value of the custom parameter.</param>
        /// <returns>
        /// <c>true</c>, if custom parameter value was found in configuration, <c>false</c> otherwise.
        /// </returns>
        public bool TryGetCustomParameter(string levelName, string customParameterName, out object customParameterValue)
        {
            ModeLevelConfig levelConfig;
            // As with string parameters, an existing level entry hides the mode's
            // CustomViewParameters even when it lacks the name.
            if (this.LevelsConfig != null && this.LevelsConfig.TryGetValue(levelName, out levelConfig))
            {
                return levelConfig.TryGetCustomParameter(customParameterName, out customParameterValue);
            }
            else if (this.CustomViewParameters != null &&
                     this.CustomViewParameters.TryGetValue(customParameterName, out customParameterValue))
            {
                return true;
            }
            customParameterValue = null;
            return false;
        }
    }
}
