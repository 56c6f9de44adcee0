/*
 * Builds a multi-line destination data set with prefix "zA" from six text fields and eighteen
 * parameter fields, joined into one padded string. AddFieldData writes the fields separated by
 * "\n", then "\n." and all parameters back to back. AddBlockCount then inserts a block count in
 * front of everything already in the list it receives. CheckIbisFieldChange adds a check of the
 * middle parameter of each triple on top of the base checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Ziel x210/15, Lichtwellenleiter
    /// </summary>
    [Serializable]
    public class IbisDS003aLW : IbisDataSetAbstract
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS003aLW() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS003aLW(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_DESTINATION; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "zA"; }
        }



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
        }



        /// <summary>
        /// Adds seven hint labels in order: two front, four side and one parameter hint.
        /// </summary>
        protected override void AddLabels()
        {
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_FRONT1);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_FRONT2);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_SIDE1);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_SIDE2);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_SIDE3);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_SIDE4);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_PARAM);
        }



        protected override void AddFields()
        {
            // Adds six identical text fields. CheckMultiLineParameter reads Fields[1], [3] and
            // [5], so fewer than six fields would make it throw.
            for (int count = 0; count < 6; count++)
            {
                this.Fields.Add(new IbisStringField("", 0, 16, ' ', IbisFieldAlignment.ALIGN_LEFT));
            }
        }



        protected override void AddParameters()
        {
            // Adds the triple "A", "F", "8" six times, giving 18 parameters. The "F" entry of
            // triple n sits at index 3n + 1, which is where CheckMultiLineParameter looks.
            for (int count = 0; count < 6; count++)
            {
                this.Parameter.Add(new IbisStringField("A", 0, 0, '\0', IbisFieldAlignment.ALIGN_LEFT));
                this.Parameter.Add(new IbisStringField("F", 0, 0, '\0', IbisFieldAlignment.ALIGN_LEFT));
                this.Parameter.Add(new IbisStringField("8", 0, 0, '\0', IbisFieldAlignment.ALIGN_LEFT));
            }
        }



        protected override void AddFieldData(ref List<char> data)
        {
            string output = "";

            // Puts "\n" between fields only, never before the first or after the last.
            for (int index = 0; index < this.Fields.Count; index++)
            {
                if (index > 0)
                    output += "\n";

                // IsEmpty is tested first, so Substring runs only on a non-empty field. A field
                // starting with "." gets one leading blank, so ".ABC" is written as " .ABC".
                if (!this.Fields[index].IsEmpty() && this.Fields[index].ToString().Substring(0, 1) == ".")
                    output += " "; //IBIS Standard Ausnahme, Punkt am Anfang erfordert Blank


                output += this.Fields[index].ToString();
            }

            // The "\n." marker separates the text lines from the parameter block, whose 18 strings
            // follow with no separators.
            output += "\n.";
            for (int index = 0; index < this.Parameter.Count; index++)
            {
                output += this.Parameter[index].ToString();
            }

            // Padding uses the first field as its reference, so Fields[0] decides the block length
            // for the whole string.
            output = FillToBlockLength(output, Fields[0]);
            data.AddRange(Format(output));
        }



        protected override void AddBlockCount(ref List<char> data)
        {
            // The count is the data length divided by BlockLength of the first field, rounded up
            // and at least 1. For example, 40 characters with BlockLength 16 give ceil(2.5) = 3,
            // and an empty list gives 1. The decimal cast keeps the division from truncating
            // before rounding.
            int blockCount = (int)Math.Max(1, Math.Ceiling((decimal)data.Count / this.Fields[0].BlockLength));
            // The converted count is inserted at index 0, so it precedes all data already in the
            // list.
            data.InsertRange(0, new GALSANIX.Converter.NumberToIbisHexConverter().Convert(blockCount, null, null, new System.Globalization.CultureInfo("de-DE")).ToString());
        }



        protected override void CheckIbisFieldChange()
        {
            // Base checks run first, then the multi-line check sets the Error of the six "F"
            // parameters.
            base.CheckIbisFieldChange();
            this.CheckMultiLineParameter();
        }



        private void CheckMultiLineParameter()
        {
            // An error is set only when the related text field has output and the parameter reads
            // "F". Otherwise Error becomes "", so each run clears an earlier error. Fields[1]
            // drives parameters 1 and 4, Fields[3] drives 7 and 10, and Fields[5] drives 13 and
            // 16.
            this.Parameter[1].Error = this.Fields[1].Output.Length > 0 && this.Parameter[1].Output == "F" ? Resources.IBIS_DATASET_ERROR_DS003ALW_MULTILINE_1 : "";
            this.Parameter[4].Error = this.Fields[1].Output.Length > 0 && this.Parameter[4].Output == "F" ? Resources.IBIS_DATASET_ERROR_DS003ALW_MULTILINE_2 : "";

            this.Parameter[7].Error = this.Fields[3].Output.Length > 0 && this.Parameter[7].Output == "F" ? Resources.IBIS_DATASET_ERROR_DS003ALW_MULTILINE_1 : "";
            this.Parameter[10].Error = this.Fields[3].Output.Length > 0 && this.Parameter[10].Output == "F" ? Resources.IBIS_DATASET_ERROR_DS003ALW_MULTILINE_2 : "";

            this.Parameter[13].Error = this.Fields[5].Output.Length > 0 && this.Parameter[13].Output == "F" ? Resources.IBIS_DATASET_ERROR_DS003ALW_MULTILINE_2 : "";
            this.Parameter[16].Error = this.Fields[5].Output.Length > 0 && this.Parameter[16].Output == "F" ? Resources.IBIS_DATASET_ERROR_DS003ALW_MULTILINE_2 : "";


        }

        #endregion
    }
}
