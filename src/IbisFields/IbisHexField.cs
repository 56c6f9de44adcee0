/*
 * A zero-filled, right-aligned field whose input must parse as a decimal integer. Its padded text
 * passes through NumberToIbisHexConverter when sent.
 */
using GALSANIX.Converter;
using System;
using System.Globalization;
using System.Resources;

namespace GALSANIX.Classes.IbisFields
{
    [Serializable]
    public class IbisHexField : IbisStringField
    {
        public IbisHexField() : base()
        {

        }

        public IbisHexField(string value, int length, int blockLength = 0, char filler = '0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_RIGHT) : base(value, length, blockLength, filler, alignment)
        {

        }

        public IbisHexField(string value, int minLength, int maxLength, int blockLength = 0, char filler = '0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_RIGHT) : base(value, minLength, maxLength, blockLength, filler, alignment)
        {

        }

        public override string ToString()
        {
            string output = base.ToString();
            // Text that isn't a number (CheckIsValid flags it) stays as typed.
            return new NumberToIbisHexConverter().Convert(output, null, null, new CultureInfo("de-DE"))?.ToString() ?? output;
        }

        protected override void CheckIsValid()
        {
            base.CheckIsValid();
            // Runs after the base length check and replaces its message, so invalid characters
            // take priority. Int32.TryParse reads decimal, so "255" passes while "FF" is flagged.
            this.Error = (this.Output.Length > 0 && !Int32.TryParse(this.Output, out _)) ? Properties.Resources.IBIS_DATASET_ERROR_HEX_INVALID_CHARACTERS : this.Error;
        }
    }
}
