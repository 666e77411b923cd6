using ParkingGame.Levels;

namespace ParkingGame.GameConfiguration
{
    /// <summary>
    /// Per-level overrides; its string lookup hides the base object overload only for the string
    /// out type.
    /// </summary>
    public class ModeLevelConfig : CommonConfig
    {
        /// <summary>
        /// Tries getting value of the custom parameter for given name.
        /// </summary>
        /// <param name="customParameterName">Name of the custom parameter.</param>
        /// <param name="customParameterValue">Value of the custom parameter.</param>
        /// <returns>
        /// <c>true</c>, if custom parameter value was found in configuration, <c>false</c> otherwise.
        /// </returns>
        public bool TryGetCustomParameter(string customParameterName, out string customParameterValue)
        {
            // A null dictionary means the level defines no string parameters.
            if (this.CustomParameters != null &&
                this.CustomParameters.TryGetValue(customParameterName, out customParameterValue))
            {
                return true;
            }
            customParameterValue = null;
            return false;
        }
    }
}
