/*
 * Defines a destination-display data set with prefix "zP" holding one three-character numeric
 * value, right aligned with '0' as fill. Its layout matches IbisDS001c apart from the prefix,
 * content and category.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS003e : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_DESTINATION_TAPE; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "zP"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
        }

        protected override void AddFields()
        {
            // Same field setup as IbisDS003b, whose prefix, content and category differ.
            Fields.Add(new IbisNumericField("", 3, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS003e()
        {
        }

        public IbisDS003e(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
