using System.Collections.Generic;
using ParkingGame.Levels;

namespace ParkingGame.GameConfiguration
{
    /// <summary>
    /// Shared fields of mode and level configs; an empty SceneryName and an Unknown VehicleType
    /// mean not set.
    /// </summary>
    public class CommonConfig
    {
        public CommonConfig()
        {
            this.SceneryName = string.Empty;
            this.VehicleType = VehicleType.Unknown;
        }

        public string SceneryName { get; set; }

        public VehicleType VehicleType { get; set; }

        /// <summary>
        /// Left null by the constructor, so every lookup checks for null first.
        /// </summary>
        public Dictionary<string, string> CustomParameters { get; set; }

        public Dictionary<string, object> CustomViewParameters { get; set; }


        /// <summary>
        /// Tries getting custom parameter value for given name.
        /// </summary>
        /// <param name="customParameterName">Name of the custom parameter.</param>
        /// <param name="customParameterValue">Value of the custom parameter found in configuration.</param>
        /// <returns>
        /// <c>true</c>, if custom parameter value was found in configuration, <c>false</c> otherwise.
        /// </returns>
        public bool TryGetCustomParameter(string customParameterName, out object customParameterValue)
        {
            // Looks only at the view parameters; CustomParameters is never read here.
            if (this.CustomViewParameters != null &&
                this.CustomViewParameters.TryGetValue(customParameterName, out customParameterValue))
            {
                return true;
            }
            customParameterValue = null;
            return false;
        }
    }
}
