/*
 * Builds a next-stop data set with prefix "zI" from four text fields whose length is set by one
 * numeric parameter. AddFieldData reads that parameter, forces every field to that exact length
 * and concatenates the fields; with length 0 it puts "\n" between them instead. The result is
 * padded with FillToBlockLength, and AddBlockCount puts the number of blocks in front.
 * IbisDS003cneu reuses this assembly with six fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: NÄCHSTE HALTESTELLE
    /// </summary>
    [Serializable]
    public class IbisDS003c : IbisDataSetAbstract
    { 
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS003c() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS003c(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_NEXT_STOP; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "zI"; }
        }



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }



        protected override void AddLabels()
        {
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003C_LINE1);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003C_LINE2);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003C_LINE3);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003C_LINE4);
            // The length hints follow the four line hints: variable, then 16 to 48 in steps of 4.
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_VARIABLE);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_16);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_20);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_24);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_28);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_32);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_36);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_40);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_44);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_48);
        }



        protected override void AddFields()
        {
            // All four fields start with the same settings. AddFieldData overwrites MinLength and
            // MaxLength on each call, so the numbers here do not decide the output length.
            this.Fields.Add(new IbisStringField("", 0, 4, ' ', IbisFieldAlignment.ALIGN_LEFT));
            this.Fields.Add(new IbisStringField("", 0, 4, ' ', IbisFieldAlignment.ALIGN_LEFT));
            this.Fields.Add(new IbisStringField("", 0, 4, ' ', IbisFieldAlignment.ALIGN_LEFT));
            this.Fields.Add(new IbisStringField("", 0, 4, ' ', IbisFieldAlignment.ALIGN_LEFT));
        }



        protected override void AddParameters()
        {
            // The parameter's default text is "16", so a new set gives each field a length of
            // exactly 16 until the parameter is changed.
            this.Parameter.Add(new IbisNumericField("16", 0, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }



        protected override void AddFieldData(ref List<char> data)
        {
            string output = "";
            // Convert.ToInt32 throws a FormatException if the parameter text is not a number.
            int blockLength = System.Convert.ToInt32(this.Parameter[0].ToString());

            // The loop runs from 0 up to and including FieldsCount.
            for (int index = 0; index <= this.FieldsCount; index++)
            {
                // Only length 0 gets separators, with "\n" added once output is non-empty. If a
                // leading field is empty, the next field gets no "\n" before it. With a fixed
                // length the fields are simply concatenated.
                if (blockLength == 0)
                {
                    if (!String.IsNullOrEmpty(output))
                        output += "\n";
                }

                // Setting both limits stores the new length in each field, so the change persists
                // after this call.
                this.Fields[index].MinLength = blockLength;
                this.Fields[index].MaxLength = blockLength;
                output += this.Fields[index].ToString();
            }

            // Padding and formatting use Fields[0] as the reference, as in IbisDS003aLW.
            output = FillToBlockLength(output, Fields[0]);
            data.AddRange(Format(output));
        }



        protected override void AddBlockCount(ref List<char> data)
        {
            // Uses the same rounding as IbisDS003aLW: 64 characters with BlockLength 16 give 4
            // blocks, and an empty list still gives 1.
            int blockCount = (int)Math.Max(1, Math.Ceiling((decimal)data.Count / this.Fields[0].BlockLength));
            data.InsertRange(0, new NumberToIbisHexConverter().Convert(blockCount, null, null, new System.Globalization.CultureInfo("de-DE")).ToString());
        }

        #endregion
    }
}
