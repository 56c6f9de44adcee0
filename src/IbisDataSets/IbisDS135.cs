/*
 * Defines a data set with prefix "h", the same prefix as IbisDS134, carrying two hexadecimal
 * fields and a three-character text, listed under passenger display and tickets.
 */
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using System;
using System.Resources;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS135 : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get
            {
                return Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP_DATA;
            }
        }

        [XmlIgnore]
        protected override string Prefix
        {
            get
            {
                return "h";
            }
        }

        protected override void AddCategories()
        {
            this.Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
            this.Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_TICKETS);
        }

        protected override void AddLabels()
        {
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS135_LINE1);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS135_LINE2);
            this.Labels.Add(Properties.Resources.IBIS_DATASET_HINT_DS135_LINE3);
        }

        protected override void AddFields()
        {
            // The hex fields have lengths 6 and 4. They are zero-padded on the left to that length
            // before the conversion in IbisHexField.ToString, and they accept only text that
            // parses as a decimal integer.
            this.Fields.Add(new IbisHexField("", 6, 0, '0'));
            this.Fields.Add(new IbisHexField("", 4, 0, '0'));
            // The text field is space-padded on the right to three characters.
            this.Fields.Add(new IbisStringField("", 3, 0, ' '));
        }

        public IbisDS135() : base()
        {

        }

        public IbisDS135(bool createDefault) : base(createDefault)
        {

        }
    }
}
