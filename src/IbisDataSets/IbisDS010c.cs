/*
 * Defines the next-stop number in hex form: prefix "xZ" and one two-character IbisHexField, right
 * aligned with '0' as fill character, under passenger display. Apart from the field type and
 * prefix, it matches IbisDS010b.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS010c : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER; }
        }

		/// <summary>
		/// XmlIgnore keeps this fixed prefix out of the serialized XML.
		/// </summary>
		[XmlIgnore]
        protected override string Prefix
        {
            get { return "xZ"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisHexField("", 2, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS010c()
        {
        }

        public IbisDS010c(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
