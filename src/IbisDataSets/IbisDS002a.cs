/*
 * Reuses IbisDS002's "lF" prefix for a train number. It restricts the categories to line and
 * destination display and widens the single numeric field to five characters.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS002a : IbisDS002
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_TRAIN_NUMBER; }
        }

        /// <summary>
        /// base.AddCategories is not called, so IbisDS002's radio and train-protection categories
        /// are not included here.
        /// </summary>
        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_LINE_DISPLAY);
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 5, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS002a()
        {
        }

        public IbisDS002a(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
