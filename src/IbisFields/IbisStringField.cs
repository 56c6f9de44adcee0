/*
 * A plain text field that adds nothing to the base behaviour.
 */
using System;

namespace GALSANIX.Classes.IbisFields
{
    [Serializable]
    public class IbisStringField : IbisFieldAbstract
    {
        public IbisStringField() : base()
        {

        }

        /// <summary>
        /// With the default filler '\0', ToString only cuts to MaxLength and never pads; passing a
        /// filler enables alignment.
        /// </summary>
        public IbisStringField(string value, int length, int blockLength = 0, char filler = '\0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_LEFT) : base(value, length, blockLength, filler, alignment)
        {

        }

        public IbisStringField(string value, int minLength, int maxLength, int blockLength = 0, char filler = '\0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_LEFT) : base(value, minLength, maxLength, blockLength, filler, alignment)
        {

        }
    }
}
