/*
 * Defines a destination-number data set for train protection. Its one field is a three-character
 * numeric value, right aligned with fill character '0', sent after prefix "zR". IbisDS003d derives
 * from it and changes the content and prefix.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS003b : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_DESTINATION_NUMBER; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "zR"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_TRAIN_PROTECTION);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 3, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        /// <summary>
        /// XML deserialization creates the object through this public parameterless constructor.
        /// </summary>
        public IbisDS003b()
        {
        }

        public IbisDS003b(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
