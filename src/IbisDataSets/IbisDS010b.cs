/*
 * Defines a two-character next-stop number with prefix "xI", right aligned with '0' as fill and
 * shown under passenger display. IbisDS010e returns the same prefix but sends a signed delay
 * instead.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS010b : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "xI"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }

        protected override void AddFields()
        {
            // Half the width of the four-character field in IbisDS010 and IbisDS010a.
            Fields.Add(new IbisNumericField("", 2, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS010b()
        {
        }

        public IbisDS010b(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
