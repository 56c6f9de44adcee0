namespace GALSANIX.Classes.Logger
{
    /// <summary>
    /// Logging levels
    /// </summary>
    [System.Flags]
    public enum LogLevel : byte
    {
        /// <summary>
        /// setup log level
        /// </summary>
        Off = 0,
        /// <summary>
        /// developer / error analysis
        /// </summary>
        Debug = 1,
        /// <summary>
        /// general task reporting
        /// </summary>
        Info = 2,
        /// <summary>
        /// task sucessfully
        /// </summary>
        Success = 4, 
        /// <summary>
        /// not critical task issue occurred
        /// </summary>
        Warning = 8,
        /// <summary>
        /// critical task issue occured (May compensating)
        /// </summary>
        Error = 16,
        /// <summary>
        /// Fatal error (momentum software state unastable)
        /// </summary>
        Fatal = 32,
        /// <summary>
        /// 62 is Info, Success, Warning, Error and Fatal together (2+4+8+16+32). AllWithDebug adds
        /// Debug (1) to make 63. Both sums must change if a level is added.
        /// </summary>
        AllWithoutDebug = 62,
        /// <summary>
        /// To following message, but not level trace
        /// </summary>
        AllWithDebug = 63
    }
}
