/*
 * Defines the next-stop number data set with the one-letter prefix "x": a four-character numeric
 * field, right aligned with '0' as fill, shown under passenger display, passenger audio and
 * diagnostics. IbisDS010a uses the same field with prefix "xH" and one category.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS010 : IbisDataSetAbstract
    {
        [XmlIgnore]
        public override string Content
        {
            get { return GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER; }
        }

		[XmlIgnore]
        protected override string Prefix
        {
            get { return "x"; }
        }

        protected override void AddCategories()
        {
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_PASSENGER_AUDIO);
            Categories.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }

        protected override void AddLabels()
        {
            // The only label is the content text itself, taken from the same resource string that
            // Content returns.
            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER);
        }

        protected override void AddFields()
        {
            Fields.Add(new IbisNumericField("", 4, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS010()
        {
        }

        public IbisDS010(bool createDefault)
            : base(createDefault)
        {
        }
    }
}
