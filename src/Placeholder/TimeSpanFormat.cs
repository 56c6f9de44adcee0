namespace GALSANIX.Classes.Placeholder
{
    /// <summary>
    /// Format Placeholder Bitfield
    /// </summary>
    [System.Flags]
    public enum TimeSpanFormat : byte
    {
        /// <summary>
        /// not provided
        /// </summary>
        Unset = 0,

        /// <summary>
        /// time
        /// </summary>
        t = 1,
        /// <summary>
        /// seconds
        /// </summary>
        s = 2,
        /// <summary>
        /// minutes
        /// </summary>
        m = 4,
        /// <summary>
        /// hours
        /// </summary>
        h = 8,
        /// <summary>
        /// days
        /// </summary>
        d = 16,
        /// <summary>
        /// total milliseconds
        /// </summary>
        l = 32
    }
}
