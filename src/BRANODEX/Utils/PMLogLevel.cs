namespace BRANODEX.Utils
{
    /// <summary>
    /// Log level. Display messages to log only higher/equal to actual log level
    /// </summary>
    public enum PMLogLevel
    {
        /// <summary>
        /// Logs all
        /// </summary>
        LOW,
        /// <summary>
        /// Normal logs
        /// </summary>
        NORMAL,
        /// <summary>
        /// High priority logs
        /// </summary>
        HIGH,
        /// <summary>
        /// Higher priority logs
        /// </summary>
        HIGHER,
        /// <summary>
        /// Highest priority logs
        /// </summary>
        HIGHEST,
    }

}  // namespace BRANODEX.Utils
