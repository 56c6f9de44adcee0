/*
 * Defines a single-field data set under the radio category. Its one field is a five-character
 * numeric value, right aligned with '0' as fill character, sent after the prefix "lF", which
 * IbisDS002 also uses.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS001b : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_LINE_COURSE_NUMBER; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "lF"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_RADIO);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 5, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild the object when it
        /// reads XML.
        /// </summary>
        public IbisDS001b()
        {
        }

        public IbisDS001b(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
