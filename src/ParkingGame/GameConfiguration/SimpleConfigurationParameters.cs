/*
 * Holds configuration key strings, here the level unlock interval key.
 */
namespace ParkingGame.GameConfiguration
{
    public static class SimpleConfigurationParameters
    {
        public static readonly string LevelUnlockInterval = "levelUnlockInterval";
    }
}
