using System;
namespace GALSANIX.Classes.IbisFields
{
    /// <summary>
    /// Alignment for IBIS string fields
    /// </summary>
    [Flags]
    public enum IbisFieldAlignment : byte
    {
        /// <summary>
        /// left alignment
        /// </summary>
        ALIGN_LEFT = 0x00,
        /// <summary>
        /// right alignment
        /// </summary>
        ALIGN_RIGHT = 0x01,
        /// <summary>
        /// center alignment
        /// </summary>
        ALIGN_CENTER = 0x02
    }
}
