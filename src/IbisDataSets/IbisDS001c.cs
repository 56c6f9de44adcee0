/*
 * Defines a line-display data set whose only field is a three-character numeric value, right
 * aligned with fill character '0', written after the prefix "lP".
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS001c : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_LINE_TAPE; }
        }

		/// <summary>
		/// Like Content, the prefix is marked XmlIgnore because it is fixed by the class, so it is
		/// not written when the object is serialized to XML.
		/// </summary>
		[XmlIgnore]
        protected override string Prefix
        {
            get { return "lP"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_LINE_DISPLAY);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 3, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS001c()
        {
        }

        public IbisDS001c(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
