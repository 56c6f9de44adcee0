/*
 * Builds the outgoing telegram for a four-line destination text. AddFieldData joins the line
 * fields, appends an optional .CM sequence built from the parameters, fills the text to whole
 * blocks and runs it through the DS021neu converter. AddBlockCount and AddPrefix then both insert
 * at the front of the same character list, so the order in which the base class calls them decides
 * which one ends up first.
 */
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS021neu : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get
            {
                return Properties.Resources.IBIS_DATASET_CONTENT_DESTINATION;
            }
        }

        [XmlIgnore]
        protected override string Prefix
        {
            get
            {
                return "aA";
            }
        }

        protected override void AddCategories()
        {
            this.Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
        }

        protected override void AddLabels()
        {
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS003A_LINE1);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS003A_LINE2);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS003A_LINE3);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS003A_LINE4);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS021A_PARAM1_VALUE1);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS021NEU_FONT_REGULAR);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS021NEU_FONT_THIN);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS021NEU_FONT_BOLD);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS021NEU_FONT_REGULAR_INVERT);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS021NEU_FONT_THIN_INVERT);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS021NEU_FONT_BOLD_INVERT);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS021NEU_FONT_SIZE);
        }

        protected override void AddFields()
        {
            // The arguments (string, int, int, char, alignment) select the length overload. Each
            // line therefore gets MinLength and MaxLength 0 and BlockLength 16: ToString neither
            // cuts nor pads, and Fields[0].BlockLength is the block size used when filling and
            // counting blocks.
            this.Fields.Add(new IbisStringField("", 0, 16, ' ', IbisFieldAlignment.ALIGN_LEFT));
            this.Fields.Add(new IbisStringField("", 0, 16, ' ', IbisFieldAlignment.ALIGN_LEFT));
            this.Fields.Add(new IbisStringField("", 0, 16, ' ', IbisFieldAlignment.ALIGN_LEFT));
            this.Fields.Add(new IbisStringField("", 0, 16, ' ', IbisFieldAlignment.ALIGN_LEFT));
        }

        protected override void AddParameters()
        {
            // Each parameter has length 1. Parameter[0] follows the prefix, and Parameter[1] and
            // Parameter[2] feed the .CM sequence in AddFieldData.
            this.Parameter.Add(new IbisHexField("1", 1));
            this.Parameter.Add(new IbisStringField("N", 1));
            this.Parameter.Add(new IbisNumericField("0", 1));
        }

        public IbisDS021neu() : base()
        {

        }

        public IbisDS021neu(bool createDefault) : base(createDefault)
        {

        }

        protected override void AddFieldData(ref List<char> data)
        {
            var content = "";
            for (var i = 0; i < this.Fields.Count; i++)
            {
                if (i > 0)
                {
                    content += "\n";
                }
                // A line that begins with '.' gets a leading space, so no line text starts the way
                // the appended .CM sequence does. Empty lines still add their separator: lines
                // "A", "", "", "" give "A\n\n\n".
                if (!this.Fields[i].IsEmpty() && this.Fields[i].ToString().Substring(0, 1) == ".")
                {
                    content += " ";
                }
                content += this.Fields[i].ToString();
            }
            // Parameter[1] is a string field with filler '\0', so an empty value leaves the
            // sequence out. With "N" and "0" the text gets "\n.CMN0N0".
            if(!string.IsNullOrEmpty(this.Parameter[1].ToString()))
            {
                content += "\n.CM" + this.Parameter[1].ToString() + this.Parameter[2] + this.Parameter[1] + this.Parameter[2];
            }
            content = IbisDataSetAbstract.FillToBlockLength(content, this.Fields[0]);
            data.AddRange(this.Format(content));
        }

        protected override string Format(string data)
        {
            return new StringToDS021NeuConverter().Convert(data, null, null, new CultureInfo("de-DE")).ToString();
        }

        protected override void AddBlockCount(ref List<char> data)
        {
            // Blocks are counted over the finished list and rounded up, with at least one. For
            // example, 40 characters in blocks of 16 give ceil(2.5) = 3, and an empty list gives
            // 1.
            var blockCount = (int)System.Math.Max(1, System.Math.Ceiling(decimal.Divide(data.Count, this.Fields[0].BlockLength)));
            data.InsertRange(0, new NumberToIbisHexConverter().Convert(blockCount, null, null, new CultureInfo("de-DE")).ToString());
        }

        protected override void AddPrefix(ref List<char> data)
        {
            data.InsertRange(0, this.Prefix + this.Parameter[0]);
        }
    }
}
