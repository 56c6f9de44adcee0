/*
 * Defines a data set with prefix "hM" and one four-digit number field, listed under both the
 * passenger display and passenger audio categories.
 */
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets
{
    [System.Serializable]
    public class IbisDS037 : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get
            {
                return Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER;
            }
        }

        [XmlIgnore]
        protected override string Prefix
        {
            get
            {
                return "hM";
            }
        }

        protected override void AddCategories()
        {
            this.Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
            this.Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_AUDIO);
        }

        protected override void AddLabels()
        {
            this.Labels.Add(Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER);
        }

        protected override void AddFields()
        {
            // Length 4 with filler '0' and right alignment pads short values on the left, so "7"
            // is sent as "0007". Longer values are cut to four characters and flagged by the
            // numeric check.
            this.Fields.Add(new IbisNumericField("", 4, 0, '0'));
        }

        public IbisDS037() : base()
        {

        }

        public IbisDS037(bool createDefault) : base(createDefault)
        {

        }
    }
}
