/*
 * A zero-filled, right-aligned field whose input must parse as an integer.
 */
using System;
using System.Resources;

namespace GALSANIX.Classes.IbisFields
{
    [Serializable]
    public class IbisNumericField : IbisStringField
    {
        public IbisNumericField() : base()
        {

        }

        public IbisNumericField(string value, int length, int blockLength = 0, char filler = '0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_RIGHT) : base(value, length, blockLength, filler, alignment)
        {

        }

        public IbisNumericField(string value, int minLength, int maxLength, int blockLength = 0, char filler = '0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_RIGHT) : base(value, minLength, maxLength, blockLength, filler, alignment)
        {

        }

        protected override void CheckIsValid()
        {
            base.CheckIsValid();
            // Each check overwrites Error in turn. The number-too-long message replaces the string
            // one, and invalid characters win over both, so "12a" with MaxLength 2 reports invalid
            // characters. A leading sign parses, so "-5" passes.
            this.Error = (this.Output.Length > this.MaxLength && this.MaxLength > 0) ? string.Format(Properties.Resources.IBIS_DATASET_ERROR_NUMBER_TOO_LONG, this.MaxLength) : this.Error;
            this.Error = (this.Output.Length > 0 && !Int32.TryParse(this.Output, out _)) ? Properties.Resources.IBIS_DATASET_ERROR_STRING_INVALID_CHARACTERS : this.Error;
        }
    }
}
