/*
 * Defines a two-character numeric data set with prefix "lF" that belongs to four categories: line
 * display, destination display, train protection and radio. IbisDS002a derives from it, keeping
 * the prefix but replacing the content, categories and field.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS002 : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_COURSE_NUMBER; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "lF"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_LINE_DISPLAY);
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_TRAIN_PROTECTION);
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_RADIO);
        }

        protected override void AddFields()
        {
            // Two characters, right aligned and filled with '0'. IbisDS001b shares the "lF" prefix
            // but uses five characters.
            Fields.Add(new IbisNumericField("", 2, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS002()
        {
        }

        public IbisDS002(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
