using System;
using System.Text.RegularExpressions;
using System.Resources;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisFields
{
    /// <summary>
    /// Text restricted to the characters in Allowed. The array is an XML element so that the
    /// restriction is serialized.
    /// </summary>
    [Serializable]
    public class IbisStringLtdField : IbisStringField
    {
        [XmlElement]
        public char[] Allowed = new char[0];

        public IbisStringLtdField() : base()
        {

        }

        public IbisStringLtdField(string value, char[] allowed, int length, int blockLength = 0, char filler = '\0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_LEFT) : base(value, length, blockLength, filler, alignment)
        {
            this.Allowed = allowed;
        }

        public IbisStringLtdField(string value, char[] allowed, int minLength, int maxLength, int blockLength = 0, char filler = '\0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_LEFT) : base(value, minLength, maxLength, blockLength, filler, alignment)
        {
            this.Allowed = allowed;
        }

        protected override void CheckIsValid()
        {
            base.CheckIsValid();
            // Allowed is placed inside a regex character class without escaping, so '-', ']', '\'
            // and a leading '^' act as class syntax. Output is trimmed before the check. XmlSerializer
            // sets Output before Allowed, and an empty class is no valid regex, so an empty Allowed
            // checks nothing.
            this.Error = (this.Output.Length > 0 && this.Allowed.Length > 0 && !(new Regex("^[" + new string(this.Allowed) + "]+$")).IsMatch(this.Output.Trim())) ? string.Format(Properties.Resources.IBIS_DATASET_ERROR_STRING_LTD_INVALID_CHARACTERS, new string(this.Allowed)) : this.Error;
        }
    }
}
