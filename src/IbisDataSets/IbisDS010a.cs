/*
 * A passenger-display-only form of the next-stop number, with prefix "xH" and one four-character
 * numeric field, right aligned with '0' as fill. It matches IbisDS010 in field and content, but it
 * derives from IbisDataSetAbstract directly and does not override AddLabels.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS010a : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "xH"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 4, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS010a()
        {
        }

        public IbisDS010a(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
