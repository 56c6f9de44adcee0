namespace GALSANIX.Classes
{
    /// <summary>
    /// Holds direction of mouse wheel action
    /// </summary>
    public enum MouseWheelDirection : byte
    {
        /// <summary>
        /// Byte-sized with explicit values, and only two directions.
        /// </summary>
        Up = 0,
        Down = 1
    }
}
