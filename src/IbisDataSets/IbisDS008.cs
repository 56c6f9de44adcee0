/*
 * Defines the wagon-address data set under diagnostics: prefix "n" followed by one three-character
 * numeric field, right aligned with fill character '0'.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS008 : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_WAGON_ADDRESS; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "n"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 3, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        /// <summary>
        /// XmlSerializer creates the object through this public parameterless constructor when it
        /// reads a data set back from XML.
        /// </summary>
        public IbisDS008()
        {
        }

        public IbisDS008(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
