/*
 * Builds a destination text of up to four lines under prefix "zA". Parameter 0 sets the line
 * length: a positive value becomes each line's maximum and block length, and zero switches to
 * variable mode, where line feeds join the lines. Parameter 1 is an optional suffix, written as a
 * last line that starts with a dot. AddFieldData assembles the text, AddBlockCount puts the block
 * count in front of the assembled data, and CheckIbisFieldChange flags lines longer than a fixed
 * length. IbisDS021 inherits all of this with another prefix.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALSANIX.Converter;
using GALSANIX.Classes.IbisFields;
using System.Globalization;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS003a : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_DESTINATION; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "zA"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
        }

        protected override void AddLabels()
        {
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003A_LINE1);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003A_LINE2);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003A_LINE3);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003A_LINE4);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_VARIABLE);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_16);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_24);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS003A_PARAM2);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisStringField("", 0, 16, ' '));
            Fields.Add(new IbisStringField("", 0, 16, ' '));
            Fields.Add(new IbisStringField("", 0, 16, ' '));
            Fields.Add(new IbisStringField("", 0, 16, ' '));
        }

        /// <summary>
        /// Parameter 0 starts as "16", so lines start at sixteen characters. Parameter 1 starts
        /// empty, so no suffix line is written until one is entered.
        /// </summary>
        protected override void AddParameters()
        {
            Parameter.Add(new IbisNumericField("16", 0, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
            Parameter.Add(new IbisStringField("", 0, 0, ' '));
        }

        public IbisDS003a()
        {
        }

        public IbisDS003a(bool createDefault)
            : base(createDefault)
        {
        }

        protected override void AddFieldData(ref List<char> data)
        {
            var fieldData = "";
            // Convert.ToInt32 throws FormatException if the parameter text is not a whole number.
            var charCount = Convert.ToInt32(Parameter[0].ToString());
            for (var i = 0; i <= FieldsCount; i++)
            {
                // Once any text has been gathered, an empty line still gets its line feed, so
                // fields "A", "" and "B" give "A\n\nB". Empty lines before the first text add
                // nothing.
                if (charCount == 0 && !string.IsNullOrEmpty(fieldData)) fieldData += "\n";
                Fields[i].MaxLength = charCount;
                Fields[i].BlockLength = charCount > 0 ? charCount : Fields[i].BlockLength;
                // In variable mode, a line that begins with a dot gets a leading space. This keeps
                // it apart from the suffix line, which is marked below by a line feed followed by
                // a dot.
                if (charCount == 0 && !Fields[i].IsEmpty() && Fields[i].ToString().Substring(0, 1) == ".")
                    fieldData += " ";
                fieldData += Fields[i].ToString();
            }
            if(!string.IsNullOrEmpty(Parameter[1].ToString()))
                fieldData += "\n." + Parameter[1].ToString();

            // Padding uses the first field's block length, which the loop has just set from
            // parameter 0 when that value is positive.
            fieldData = FillToBlockLength(fieldData, Fields[0]);
            data.AddRange(Format(fieldData));
        }

        protected override void AddBlockCount(ref List<char> data)
        {
            // The cast to decimal keeps the fraction so that Ceiling rounds up. For example, 33
            // characters with block length 16 give 2.0625, which rounds to 3 blocks, and empty
            // data still counts as 1.
            var blockCount = (int) System.Math.Max(1,
                                            System.Math.Ceiling((decimal) data.Count/
                                                                Fields[0].BlockLength));
            data.InsertRange(0, new NumberToIbisHexConverter().Convert(blockCount, null, null, new CultureInfo("de-DE")).ToString());
        }

        protected override void CheckIbisFieldChange()
        {
            base.CheckIbisFieldChange();
            CheckMultiLineLength();
        }

        private void CheckMultiLineLength()
        {
            // "0" means variable mode, where no line length is enforced. Text that is not an
            // integer also skips the check instead of throwing as in AddFieldData.
            if (Parameter[0].Output == "0")
                return;

            int charCount;
            if (!int.TryParse(Parameter[0].Output, out charCount))
                return;

            for (int i = 0; i < Fields.Count; i++)
            {
                // Every field's Error is overwritten. With a length of 16, a 17-character output
                // gets the length message and a 16-character one gets an empty string.
                Fields[i].Error = (Fields[i].Output.Length > charCount ? GALSANIX.Properties.Resources.IBIS_DATASET_ERROR_DS003A_LENGTH : "");
            }
        }
    }
}
