namespace GALSANIX
{
    /// <summary>
    /// Holds states of serial Port
    /// </summary>
    public enum SerialPortStates : byte
    {
        /// <summary>
        /// Values are explicit, so a new state needs an unused number rather than being inserted in
        /// between.
        /// </summary>
        Registered = 0,
        Available = 1,
        Open = 2,
        Removed = 3
    }
}
