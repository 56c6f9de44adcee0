/*
 * Turns the next-stop text of IbisDS004c into a variant with prefix "v" and a selectable length.
 * Parameter 0, starting at "16", sets both the maximum and block length of the single text field
 * when the data is built. Labels for lengths from 16 to 48, in steps of four, follow the inherited
 * hint.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS009neu : IbisDS004c
    {
        [XmlIgnore]
        protected override string Prefix
        {
            get { return "v"; }
        }

        protected override void AddLabels()
        {
            base.AddLabels();

            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_16);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_20);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_24);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_28);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_32);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_36);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_40);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_44);
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_LENGTH_48);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisStringField("", 16, 0, ' '));
        }

        /// <summary>
        /// base.AddParameters is not called, and IbisDS004c has no override of its own, so the
        /// length is the only parameter added here.
        /// </summary>
        protected override void AddParameters()
        {
            Parameter.Add(new IbisNumericField("16", 0, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS009neu()
        {
        }

        public IbisDS009neu(bool createDefault)
            : base(createDefault)
        {
        }

        protected override void AddFieldData(ref List<char> data)
        {
            // Convert.ToInt32 throws FormatException when the parameter text is not a whole
            // number.
            var length = Convert.ToInt32(Parameter[0].ToString());

            // The lengths are applied before ToString so the text is produced at the chosen size.
            // For example, parameter "24" sets both lengths to 24, replacing the 16 the field was
            // created with.
            Fields[0].MaxLength = length;
            Fields[0].BlockLength = length;

            data.AddRange(Format(Fields[0].ToString()));
        }
    }
}
