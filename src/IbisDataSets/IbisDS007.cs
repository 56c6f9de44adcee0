/*
 * Defines a diagnostics data set for train length. It is sent with the one-letter prefix "w" and
 * holds a single numeric digit, right aligned with '0' as fill.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS007 : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_TRAIN_LENGTH; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "w"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }

        protected override void AddFields()
        {
            // With a length of one, only a single digit fits. IbisDS008 uses the same field type
            // with three characters.
            Fields.Add(new IbisNumericField("", 1, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS007()
        {
        }

        public IbisDS007(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
